/*
 * Extends the single booking result with the outcome of a batch booking: quantity and piece
 * totals, a list of per-article errors, a list of successful bookings and a successfully booked
 * package. AssignValuesFromObject copies all of this from another result, working together with
 * the base class that copies the shared booking fields.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.TransferObjects.LieferAvis;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileSammelBuchungResultDto : MobileWarenBuchungSuccessfullDto
{
	/// <summary>
	/// Creates both lists empty here; they are getter-only, so callers can only add to or clear
	/// these lists, never replace them, and never see null from them.
	/// </summary>
	public MobileSammelBuchungResultDto()
	{
		FehlerBeiArtikelEingabe = [];
        ErfolgreichGebucht = [];
	}

    [DataMember]
    public decimal ErfolgreichGebuchteMenge { get; set; }

    [DataMember]
    public decimal ErfolgreichGebuchteStueckzahl { get; set; }

    [DataMember]
    public List<MobileArtikelErrorDto> FehlerBeiArtikelEingabe { get; }

    [DataMember]
    public List<MobileArtikelBuchungSuccesfullDto> ErfolgreichGebucht { get; }

    [DataMember]
    public MobileLieferAvisPaketDto ErfolgreichGebuchtesPaket { get; set; }

    public override void AssignValuesFromObject(MobileWarenBuchungSuccessfullDto warenBuchung)
    {
        base.AssignValuesFromObject(warenBuchung);

        if (warenBuchung is MobileSammelBuchungResultDto withSammelBuchung)
        {
            ErfolgreichGebuchteMenge = withSammelBuchung.ErfolgreichGebuchteMenge;
            ErfolgreichGebuchteStueckzahl = withSammelBuchung.ErfolgreichGebuchteStueckzahl;

            // The contents are copied into this object's own lists, while the entries themselves
            // are shared with the source. Clear runs before AddRange, so passing this same
            // instance empties both lists.
            FehlerBeiArtikelEingabe.Clear();
            FehlerBeiArtikelEingabe.AddRange(withSammelBuchung.FehlerBeiArtikelEingabe);

            ErfolgreichGebucht.Clear();
            ErfolgreichGebucht.AddRange(withSammelBuchung.ErfolgreichGebucht);

            ErfolgreichGebuchtesPaket = withSammelBuchung.ErfolgreichGebuchtesPaket;
        }
    }
}
