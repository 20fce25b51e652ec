/*
 * Saves article data for one inventory and storage location through IInventurService and returns a
 * SaveArtikelInventurDaten. The setters of InventurId, LagerPlatzId and Done call ParameterChanged
 * only when Set returns true for the new value. InventurBuchung is a plain property that never
 * triggers ParameterChanged.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class SaveArtikelServiceRequest : ServiceObjectRequest<SaveArtikelInventurDaten>, ISaveArtikelServiceRequest
	{
        #region properties

        private int _inventurId;
        private int _lagerPlatzId;
        private bool _done;

        #endregion

        #region constructor

	    public SaveArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Inventur buchen object
        /// </summary>
		public InventurBuchung InventurBuchung { get; set; }

		public int InventurId
		{
			get { return _inventurId; }

			set
			{
				if (Set(ref _inventurId, value)) ParameterChanged();
			}
		}

		public int LagerPlatzId
		{
			get { return _lagerPlatzId; }

			set
			{
				if (Set(ref _lagerPlatzId, value)) ParameterChanged();
			}
		}

		public bool Done
		{
			get { return _done; }

			set
			{
				if (Set(ref _done, value)) ParameterChanged();
			}
		}

		protected override Task<SaveArtikelInventurDaten> FetchObjectAsync()
		{
			var service = GetService<IInventurService>();
			// The values go to the service in this order: InventurId, LagerPlatzId, Done,
			// InventurBuchung, followed by RequestId. Done stays false if it is never set.
			return service.SaveArtikelForInventurAndLagerPlatzAsync(CancellationTokenSource.Token, InventurId, LagerPlatzId, Done, InventurBuchung, RequestId);
		}
	}
}
