/*
 * Folds flat server rows into one Auftrag per Key, each collecting the Retoure entries that came
 * with its rows. MapToAuftrag takes the header fields from the first row of each Key and only
 * RetourenId and RetourenNr from every row. AddChildren appends further returns and signals the
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Auftrag
{
    public class Auftrag : KeyObject, IGroupItem<Retoure>
    {
        public Auftrag() { Children = new List<Retoure>(); }
        public List<Retoure> Children { get; set; }
        
        public string AuftragsNr { get; set; }
        public DateTime Erstellt { get; set; }
        public DateTime Lieferdatum { get; set; }
        public string Kundenname { get; set; }
        public string Adresse { get; set; }


        /// <summary>
        /// A null source yields an empty list. Example: rows (Key 1, RetourenId 7), (Key 1,
        /// RetourenId 0) and (Key 2, RetourenId 9) give two orders, the first holding return 7 and
        /// the second return 9.
        /// </summary>
        public static List<Auftrag> MapToAuftrag(IEnumerable<AuftragFromServer> src)
        {
            var retourenList = new List<Auftrag>();
            if(src != null)
            {
                foreach (var cylatroAuftrag in src)
                {
                    // Header values on later rows with the same Key are ignored.
                    var retoure = retourenList.FirstOrDefault(a => a.Key.Equals(cylatroAuftrag.Key));
                    if (retoure == null)
                    {
                        retoure = new Auftrag
                        {
                            Key = cylatroAuftrag.Key,
                            AuftragsNr = cylatroAuftrag.AuftragsNr,
                            Erstellt = cylatroAuftrag.Erstellt,
                            Lieferdatum = cylatroAuftrag.Lieferdatum,
                            Kundenname = cylatroAuftrag.Kundenname,
                            Adresse = cylatroAuftrag.Adresse
                        };
                        retourenList.Add(retoure);
                    }

                    // Rows with a RetourenId of 0 or less add no Retoure, only the order itself.
                    if (cylatroAuftrag.RetourenId > 0)
                    {
                        var atrikelDetail = new Retoure
                        {
                            Key = cylatroAuftrag.RetourenId,
                            RetourenNr = cylatroAuftrag.RetourenNr
                        };
                        retoure.Children.Add(atrikelDetail);
                    }

                }
            }
            return retourenList;
        }

        /// <summary>
        /// A null list makes the foreach throw. One Children notification follows all additions.
        /// </summary>
        public void AddChildren(List<Retoure> newChildren)
        {
            foreach (var child in newChildren)
            {
                Children.Add(child);
            }
            OnPropertyChanged(nameof (Children));
        }
    }
}
