/*
 * List request yielding PicklistenPosPlaetze entries for the list given by PicklisteId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetPicklistenPosPlaetzeServiceRequest : IServiceListRequest<PicklistenPosPlaetze>
{
    int PicklisteId { get; set; }
}
