/*
 * Describes a request typed through IServiceObjectRequest with PickDaten, taking one string
 * PicklisteOrBestellNr in place of an integer key, plus PicklistenSortOptions.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface IStartPicklisteByNumberServiceRequest : IServiceObjectRequest<PickDaten>
    {
        string PicklisteOrBestellNr { get; set; }
        PicklistenSortOptions PicklistenSortOptions { get; set; }
    }
}
