/*
 * Reuses the order-picking article pick request unchanged, exposing it under this namespace's
 * interface.
 */
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class PickArtikelServiceRequest : Kommissionierung.PickArtikelServiceRequest,
        IPickArtikelServiceRequest
    {
        public PickArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
