using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <summary>
    /// Lists the articles to book out for one stock-taking, paged and appended.
    /// </summary>
    public class GetAusbuchenArtikelForInventur : ServiceListRequest<BuchenArtikel>,
        IGetAusbuchenArtikelForInventur
    {
        #region constructor

	    public GetAusbuchenArtikelForInventur(IServiceProvider serviceProvider) : base(serviceProvider)
	    {
	        // This runs while GetAllArtikel still holds its default of false, so Limit starts at
	        // 5. Setting GetAllArtikel later updates Limit.
	        Limit = GetAllArtikel ? int.MaxValue : 5;
	        IsAppendEnabled = true;
	    }

	    #endregion

        /// <summary>
        /// Requested InventurId
        /// </summary>
		public int InventurId { get; set; }

        /// <summary>
        /// If all Artikel should be returned true otherwise only the first 5
        /// </summary>
		public bool GetAllArtikel
		{
		    get { return _getAllArtikel; }
		    set
		    {
		        _getAllArtikel = value;
		        Limit = value ? int.MaxValue : 5;
		    }
		}

		private bool _getAllArtikel;


		/// <summary>
		/// The offset and limit of the current page are passed on, so each fetch adds the next
		/// batch.
		/// </summary>
		protected override async Task<System.Collections.Generic.List<BuchenArtikel>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<IArtikelService>();
            return await service.GetAusbuchenArtikelAsync(CancellationTokenSource.Token, InventurId, offset, limit);           
		}
	}
}
