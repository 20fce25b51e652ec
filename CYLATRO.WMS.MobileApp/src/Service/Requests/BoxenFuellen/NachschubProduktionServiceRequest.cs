/*
 * Runs NachschubProduktionAsync on the INachschubProduktionService and returns the
 * NachschubProduktionArtikel list it yields. All five properties are forwarded in that single call
 * together with the request ID.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public class NachschubProduktionServiceRequest : ServiceListRequest<NachschubProduktionArtikel>, INachschubProduktionServiceRequest
    {
        public NachschubProduktionArtikelInfo? ArtikelInfo { get; set; }
        public int Key { get; set; }
        public NachschubSearchResultType Typ { get; set; }
        public int BoxId { get; set; }
        public string? ZielWarelagerPlatz { get; set; }

        public NachschubProduktionServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <summary>
        /// The service task is returned without awaiting; ZielWarelagerPlatz and ArtikelInfo are
        /// passed with the null-forgiving operator, so both must be set first, while offset and
        /// limit are not used.
        /// </summary>
        protected override Task<List<NachschubProduktionArtikel>?> FetchListAsync(int offset, int limit)
        {
            return GetService<INachschubProduktionService>().NachschubProduktionAsync(CancellationTokenSource.Token,
                Typ, Key, BoxId, ZielWarelagerPlatz!, ArtikelInfo!, RequestId);
        }
    }
}
