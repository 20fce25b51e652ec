/*
 * Groups flat ArtikelFromAuftragWithRetourenStatus rows by article key into one parent per
 * article, holding the ordered quantity and one child per return position. MengeRetourniert is
 * kept by AddRetourenStatus as children are added, so adding children another way leaves it stale.
 * GroupArtikelMitRetourenStatus builds the list from the rows. AddChildren adds more entries and
 * then raises one change notification.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelWithRetourenStatus : Artikel, IGroupItem<RetourenStatusInfo>
    {
        public ArtikelWithRetourenStatus()
        {
            Children = new List<RetourenStatusInfo>();
        }

        /// <summary>
        /// Has no setter; it is created empty in the constructor and filled through
        /// AddRetourenStatus.
        /// </summary>
        public List<RetourenStatusInfo> Children { get; }

        public decimal MengeAuftrag { get; set; }

        public decimal MengeRetourniert { get; set; }

        /// <summary>
        /// Only statuses ordered after Angelegt count as returned, so positions still
        /// awaiting receipt are listed but do not raise MengeRetourniert. This depends on the enum
        /// order.
        /// </summary>
        public void AddRetourenStatus(RetourenStatusInfo retourenStatus)
        {
            if (retourenStatus.RetourenPosStatus > RetourenStatusTyp.Angelegt)
                MengeRetourniert += retourenStatus.MengeAktuell;

            Children.Add(retourenStatus);
        }

        public static List<ArtikelWithRetourenStatus> GroupArtikelMitRetourenStatus(IEnumerable<ArtikelFromAuftragWithRetourenStatus> artikelFromAuftragWithRetourenStatus)
        {
            List<ArtikelWithRetourenStatus> artikelWithRetourenStatusList = new List<ArtikelWithRetourenStatus>();

            // A null input yields an empty list.
            if (artikelFromAuftragWithRetourenStatus != null)
            {
                foreach (var artikelFromAuftrag in artikelFromAuftragWithRetourenStatus)
                {
                    // The first row of each key supplies the base values and MengeAuftrag; ordered
                    // quantities on later rows with the same key are ignored.
                    var artikelWithRetourenStatus = artikelWithRetourenStatusList.FirstOrDefault(a => a.Key.Equals(artikelFromAuftrag.Key));

                    if (artikelWithRetourenStatus == null)
                    {
                        artikelWithRetourenStatus = new ArtikelWithRetourenStatus();
                        artikelWithRetourenStatus.AssignValuesFrom(artikelFromAuftrag);
                        artikelWithRetourenStatus.MengeAuftrag = artikelFromAuftrag.MengeAuftrag;
                        artikelWithRetourenStatus.MengeRetourniert = 0;
                        artikelWithRetourenStatusList.Add(artikelWithRetourenStatus);
                    }

                    // Example: rows for key 5 with RetourePosId 0, then 11 (Angelegt, 2), then 12
                    // (a status after Angelegt, 3) give one group with two children and
                    // MengeRetourniert 3. Rows without a return position still make the article
                    // appear.
                    if (artikelFromAuftrag.RetourePosId > 0)
                    {
                        var retourenStatusInfo = new RetourenStatusInfo
                        {
                            MengeAktuell = artikelFromAuftrag.MengeAktuell,
                            StatusName = artikelFromAuftrag.StatusName,
                            RetourenPosStatus = artikelFromAuftrag.RetourenPosStatus,
                            Grund = artikelFromAuftrag.Grund,
                            GrundKommentar = artikelFromAuftrag.GrundKommentar,
                            Zustand = artikelFromAuftrag.Zustand,
                            ZustandKommentar = artikelFromAuftrag.ZustandKommentar,
                            Retoure = new WMS.MobileApp.Model.Auftrag.Retoure
                            {
                                RetourenNr = artikelFromAuftrag.RetoureNr,
                                Key = artikelFromAuftrag.RetoureId
                            },
                            Key = artikelFromAuftrag.RetourePosId
                        };

                        artikelWithRetourenStatus.AddRetourenStatus(retourenStatusInfo);
                    }
                }
            }

            return artikelWithRetourenStatusList;
        }

        public void AddChildren(List<RetourenStatusInfo> newChildren)
        {
            foreach (var newChild in newChildren)
            {
                AddRetourenStatus(newChild);
            }
            
            // MengeRetourniert is a plain property, so this Children notification is the only one
            // raised.
            OnPropertyChanged(nameof(Children));
        }
    }

    /// <summary>
    /// One return position shown under an article; its Key is the return position id.
    /// </summary>
    public class RetourenStatusInfo : KeyObject
    {
        public string StatusName { get; set; }

        public RetourenStatusTyp RetourenPosStatus { get; set; }

        public ReturnReason Grund { get; set; }

        public string GrundKommentar { get; set; }

        public string ZustandKommentar { get; set; }

        public Zustand.Zustand Zustand { get; set; }

        public Auftrag.Retoure Retoure { get; set; }

        public decimal MengeAktuell { get; set; }
    }
}
