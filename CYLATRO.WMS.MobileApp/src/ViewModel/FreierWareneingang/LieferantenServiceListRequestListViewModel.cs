/*
 * Adds a fixed "Kein Lieferant" entry with key 0 at the top of the supplier selection list.
 * Whenever the item list changes, or the request reports a NotFoundException, that entry is put
 * back at position 0, so the user always has a "no supplier" choice even when nothing was found.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class LieferantenServiceListRequestListViewModel : ServiceListRequestListViewModel<Lieferant, LieferantViewModel, ILieferantenServiceRequest>
    {
        private readonly ILieferantenServiceRequest _lieferantenServiceRequest;

        public LieferantenServiceListRequestListViewModel(IBaseViewModelParams parameters, ILieferantenServiceRequest serviceListRequest) 
            : base(parameters, serviceListRequest)
        {
            _lieferantenServiceRequest = serviceListRequest;
            // Unsubscribed in Dispose, so the request stops calling back into a disposed list.
            _lieferantenServiceRequest.OnThrewException += ServiceListRequest_OnThrewException;
        }

        protected override void Dispose(bool disposing)
        {
            if (_lieferantenServiceRequest != null)
            {
                _lieferantenServiceRequest.OnThrewException -= ServiceListRequest_OnThrewException;
            }

            base.Dispose(disposing);
        }

        protected override void OnItemsChanged()
        {
            base.OnItemsChanged();
            AddDefaultLieferant();
        }

        private void AddDefaultLieferant()
        {
            var lieferantViewModel = FilteredItems.FirstOrDefault();
            // With an empty list the lifted comparison null != 0 is true, so the entry is still
            // inserted. The check on the first item keeps repeated calls from adding a second
            // key-0 entry.
            if (lieferantViewModel?.Lieferant.Key != 0)
            {
                FilteredItems.Insert(0,
                    CreateViewModel<LieferantViewModel>(new Lieferant { Key = 0, Firma = "Kein Lieferant"}));
            }
        }

        private void ServiceListRequest_OnThrewException(Exception obj)
        {
            // This is an exact type match, so subclasses of NotFoundException do not clear the
            // list.
            if (typeof(NotFoundException) == obj.GetType())
            {
                // Stale results from the previous query are dropped, leaving only the default
                // entry.
                FilteredItems.Clear();
                AddDefaultLieferant();
            }
        }
    }
}
