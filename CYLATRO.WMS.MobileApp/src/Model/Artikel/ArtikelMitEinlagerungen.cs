/*
 * Groups warehoused rows by article key into one parent per article, with one child per storage
 * location. The parent's MengeAktuell and Stueckzahl are running sums of its children.
 * GroupArtikelMitEinlagerungen builds the whole list, and AddEinlagerungsInfo is the one path that
 * keeps children and sums in step. AddChildren adds further entries and then raises a single
 * change notification.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelMitEinlagerungen : Artikel, IGroupItem<ArtikelEinlagerungInfo>
    {
        public ArtikelMitEinlagerungen()
        {
            Children = new List<ArtikelEinlagerungInfo>();
        }

        /// <summary>
        /// Has no setter; entries should be added through AddEinlagerungsInfo so that the totals
        /// stay correct.
        /// </summary>
        public List<ArtikelEinlagerungInfo> Children { get; }

        public decimal MengeAktuell { get; set; }

        public decimal Stueckzahl { get; set; }

        public void AddEinlagerungsInfo(ArtikelEinlagerungInfo einlagerungsInfo)
        {
            Children.Add(einlagerungsInfo);
            // For example, children with 3 and 4 give MengeAktuell 7.
            MengeAktuell += einlagerungsInfo.MengeAktuell;
            Stueckzahl += einlagerungsInfo.Stueckzahl;
        }

        public static List<ArtikelMitEinlagerungen> GroupArtikelMitEinlagerungen(List<ArtikelWarehoused> warehoused)
        {
            List<ArtikelMitEinlagerungen> artikelMitEinlagerungen = new List<ArtikelMitEinlagerungen>();
            
            // A null input yields an empty list.
            if (warehoused != null)
            {
                foreach (var artikelWarehousedDto in warehoused)
                {
                    // A linear search over the groups built so far, so each row scans all earlier
                    // groups.
                    var artikelMitEinlagerungenDto = artikelMitEinlagerungen.FirstOrDefault(a => a.Key.Equals(artikelWarehousedDto.Key));
                    
                    if (artikelMitEinlagerungenDto == null)
                    {
                        artikelMitEinlagerungenDto = new ArtikelMitEinlagerungen();
                        // Base article values come from the first row with this key; later rows
                        // with the same key only add children.
                        artikelMitEinlagerungenDto.AssignValuesFrom(artikelWarehousedDto);
                        artikelMitEinlagerungen.Add(artikelMitEinlagerungenDto);
                    }

                    var einlagerungsInfo = new ArtikelEinlagerungInfo
                    {
                        MengeAktuell = artikelWarehousedDto.MengeAktuell,
                        Stueckzahl = artikelWarehousedDto.Stueckzahl,
                        LagerPlatzName = artikelWarehousedDto.LagerPlatzName,
                        EingelagertesWarenLagerName = artikelWarehousedDto.EingelagertesWarenLagerName,
                        Artikel = artikelWarehousedDto
                    };

                    artikelMitEinlagerungenDto.AddEinlagerungsInfo(einlagerungsInfo);
                }
            }
            
            return artikelMitEinlagerungen;
        }

        public void AddChildren(List<ArtikelEinlagerungInfo> einlagerungsInfos)
        {
            foreach (var einlagerungsInfo in einlagerungsInfos)
            {
                AddEinlagerungsInfo(einlagerungsInfo);
            }
            
            // One notification after all entries are added; the totals are plain properties and
            // raise none of their own. A null list throws when it is enumerated.
            OnPropertyChanged(nameof(Children));
        }
    }

    public class ArtikelEinlagerungInfo
    {
        public decimal MengeAktuell { get; set; }

        public decimal Stueckzahl { get; set; }

        public string LagerPlatzName { get; set; }

        public string EingelagertesWarenLagerName { get; set; }

        public ArtikelWarehoused Artikel { get; set; }
    }
}
