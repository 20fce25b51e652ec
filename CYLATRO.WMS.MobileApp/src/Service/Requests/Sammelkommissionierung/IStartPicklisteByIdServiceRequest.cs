/*
 * Describes a request typed through IServiceObjectRequest with PickDaten, which selects the
 * Pickliste by its integer PicklisteKey and carries PicklistenSortOptions.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface IStartPicklisteByIdServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int PicklisteKey { get; set; }
        PicklistenSortOptions PicklistenSortOptions { get; set; }
    }
}
