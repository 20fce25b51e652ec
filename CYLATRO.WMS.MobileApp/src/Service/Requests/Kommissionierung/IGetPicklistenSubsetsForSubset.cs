/*
 * List request yielding SubsetAuftrag entries for a PicklistenPosId and a SubsetNumber string.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetPicklistenSubsetsForSubset : IServiceListRequest<SubsetAuftrag>
{
    int PicklistenPosId { get; set; }

    string SubsetNumber { get; set; }
}
