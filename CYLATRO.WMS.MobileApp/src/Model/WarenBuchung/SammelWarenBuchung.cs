/*
 * Request data for booking several articles at once: the article list, a comment and one AutoStore
 * booking object for the whole request.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class SammelWarenBuchung
    {
        public List<WarenBuchungArtikelInfoWithArtikelKey> Artikel { get; set; }
        public string Kommentar { get; set; }
        public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }
    }
}
