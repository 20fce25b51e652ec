/*
 * Details of a pick list: the orders it serves and details of its articles.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PickDetails : ObservableObject
    {
        public List<PickBestellung> Bestellungen { get; set; }
        public List<ArtikelDetail> ArtikelDetails { get; set; }
    }
}
