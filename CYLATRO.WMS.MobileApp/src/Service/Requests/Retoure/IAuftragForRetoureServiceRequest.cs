/*
 * Describes a request typed through IServiceListRequest with Auftrag, holding a SearchKeyWord
 * string, an InfoSearchMatch mode and an array of InfoSearchType values.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Info;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IAuftragForRetoureServiceRequest : IServiceListRequest<Auftrag>
    {
        string SearchKeyWord { get; set; }
        InfoSearchMatch Match { get; set; }
        InfoSearchType[] Types { get; set; }
    }
}
