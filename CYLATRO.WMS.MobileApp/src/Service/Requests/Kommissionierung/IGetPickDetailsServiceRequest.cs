/*
 * Object request answered with PickDetails, identified by a PicklistenId, an ArtikelId and a
 * PlatzId together.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetPickDetailsServiceRequest : IServiceObjectRequest<PickDetails>
{
    int PicklistenId { get; set; }

    int ArtikelId { get; set; }

    int PlatzId { get; set; }
}
