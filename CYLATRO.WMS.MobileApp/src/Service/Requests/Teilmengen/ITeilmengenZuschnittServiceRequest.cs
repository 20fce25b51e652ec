/*
 * Describes a request typed through IServiceObjectRequest with SubsetSplitSuccessfull, carrying a
 * SubsetSplit named Zuschnitt and an integer LagerPlatzId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public interface ITeilmengenZuschnittServiceRequest : IServiceObjectRequest<SubsetSplitSuccessfull>
    {
        int LagerPlatzId { get; set; }
        SubsetSplit Zuschnitt { get; set; }
    }
}
