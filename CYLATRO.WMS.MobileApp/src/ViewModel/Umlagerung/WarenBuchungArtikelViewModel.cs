/*
 * Relocation article row whose quantity text compares the amount to move with the amount still
 * free on the location.
 */
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class WarenBuchungArtikelViewModel<TArtikelInfo> : Generic.WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        public WarenBuchungArtikelViewModel(IBaseViewModelParams parameters, WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel, IImageProvider imageProvider, IMengeFormatter mengeFormatter) : base(parameters, buchungArtikel, imageProvider, mengeFormatter)
        {}

        protected override string GetMengenAngabe()
        {
            // Looks for the child entry whose batch, MHD and subset number all match the booking
            // info. If there are no children or none matches, the parent article's own values are
            // used.
            var artikelAufPlatz = BuchungArtikel.Artikel.Children?.FirstOrDefault(a => a.ChargeNummer == BuchungArtikel.ArtikelInfo.Charge && a.Mhd == BuchungArtikel.ArtikelInfo.Mhd && a.SubsetNumber == BuchungArtikel.ArtikelInfo.SubsetNumber) ?? BuchungArtikel.Artikel;
            var menge = artikelAufPlatz.StueckzahlAktuell.GetAnzahl(artikelAufPlatz.MengeAktuell);
            var mengeAufPickliste = artikelAufPlatz.StueckzahlAufPickliste.GetAnzahl(artikelAufPlatz.MengeAufPickliste);
            // The free amount is the current amount minus the amount already on pick lists.
            var mengeDecimal = menge - mengeAufPickliste;
            var mengeString = MengeFormatter.FormatMenge(mengeDecimal);

            // For example, moving 3 when 10 are current and 4 are on pick lists gives "3/6", with
            // each number formatted by MengeFormatter.
            return MengeFormatter.FormatMenge(BuchungArtikel.ArtikelInfo.Stueckzahl) + "/" + mengeString;
        }
    }
}
