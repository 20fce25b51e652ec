/*
 * List request yielding PicklistenPosInUebersicht entries for a PicklisteId, with
 * PicklistenSortOptions passed along.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetPicklisteUebersichtServiceRequest : IServiceListRequest<PicklistenPosInUebersicht>
{
    int PicklisteId { get; set; }

    PicklistenSortOptions PicklistenSortOptions { get; set; }
}
