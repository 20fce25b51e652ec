/*
 * Object request answered with PickDaten, carrying PickArtikelInfo, a PicklistenId and
 * PicklistenSortOptions; it has the shape of IFuelleBoxServiceRequest plus sort options.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IPickArtikelServiceRequest : IServiceObjectRequest<PickDaten>
{
    public PickArtikelInfo ArtikelInfo { get; set; }

    public int PicklistenId { get; set; }

    public PicklistenSortOptions PicklistenSortOptions { get; set; }
}
