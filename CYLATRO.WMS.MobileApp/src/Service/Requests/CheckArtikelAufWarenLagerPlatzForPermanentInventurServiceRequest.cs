/*
 * Reuses the place-based article listing unchanged under its own request interface, so it fetches
 * by PlatzId and SearchKeyword exactly like its base.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class CheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest : GetAllArtikelAufWarenLagerPlatzServiceRequest, ICheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest
    {
        public CheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
