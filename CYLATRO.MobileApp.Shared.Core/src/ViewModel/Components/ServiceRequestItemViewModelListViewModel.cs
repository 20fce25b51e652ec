/*
 * Turns the model list of a paged service request into item view models and keeps the two in step.
 * Whenever the request's ResultList changes, view models are created through CreateViewModel for
 * the affected models and passed to SetItems: appended for an Add, rebuilt from the start
 * otherwise. Selection runs both ways: reading matches the request's SelectedItem against each
 * filtered view model's Model, and writing stores the chosen view model's model in the request.
 * Append, its enabled state and IsAppending come from the request, with notifications dispatched
 * to the main thread. Dispose detaches every handler attached in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Components
{
    [ExcludeFromCodeCoverage]
    public class ServiceRequestItemViewModelListViewModel<TItemModelType, TItemViewModelType> : ServiceRequestItemListViewModel<TItemViewModelType> where TItemViewModelType : BaseViewModel
    {
        private readonly IServiceListRequest<TItemModelType> _serviceListRequest;

        public ServiceRequestItemViewModelListViewModel(IBaseViewModelParams parameters, IServiceListRequest<TItemModelType> serviceListRequest) : base(parameters, serviceListRequest)
        {
            // Kept typed here to reach ResultList, SelectedItem and the append members of the
            // request.
            _serviceListRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));

            _serviceListRequest.OnIsAppendingChanged += ServiceListRequest_OnIsAppendingChanged;
            _serviceListRequest.OnThrewException += ServiceListRequest_OnThrewException;

            // Only a ResultList that exists at construction is observed, and the same null check
            // guards the matching unsubscribe in Dispose.
            if (_serviceListRequest.ResultList != null)
            {
                _serviceListRequest.ResultList.CollectionChanged += ServiceListRequest_ResultList_CollectionChanged;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Builds view models for results that already exist but are not yet shown. For
            // example, if ResultList holds 10 models and Items holds 0, a synthetic Reset rebuilds
            // all 10 from index 0.
            if (_serviceListRequest.ResultList?.Count > 0 && Items.Count == 0)
            {
                ServiceListRequest_ResultList_CollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_serviceListRequest != null)
            {
                _serviceListRequest.OnIsAppendingChanged -= ServiceListRequest_OnIsAppendingChanged;
                _serviceListRequest.OnThrewException -= ServiceListRequest_OnThrewException;

                if (_serviceListRequest.ResultList != null)
                {
                    _serviceListRequest.ResultList.CollectionChanged -= ServiceListRequest_ResultList_CollectionChanged;
                }
            }

            base.Dispose(disposing);
        }

        protected override bool IsAppendCommandEnabled()
        {
            return _serviceListRequest.CanAppendBeExecuted;
        }

        protected override void Append()
        {
            _serviceListRequest.Append();
        }

        protected override bool IsAppendingInternal()
        {
            return _serviceListRequest.IsAppending;
        }

        protected override void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnServiceRequestPropertyChanged(sender, e);

            // The enabled state of AppendCommand comes from CanAppendBeExecuted, so a change to it
            // is passed on as CanExecuteChanged. SelectedItem is announced again under the same
            // name for bindings on this view model.
            if (e.PropertyName.Equals("CanAppendBeExecuted"))
            {
                MainThreadDispatcher.Invoke(() =>
                {
                    AppendCommand.OnCanExecuteChanged();
                });
            }
            else if (e.PropertyName.Equals("SelectedItem"))
            {
                MainThreadDispatcher.Invoke(() =>
                {
                    OnPropertyChanged("SelectedItem");
                });
            }
        }

        protected override TItemViewModelType GetSelectedViewModel()
        {
            if (_serviceListRequest.SelectedItem == null)
            {
                return null;
            }

            // Only filtered view models are searched, so a selected model whose view model is
            // filtered out yields null. View models without a Model are skipped, and Equals runs
            // on the request's item against each Model.
            foreach (var viewModel in this.FilteredItems)
            {
                if (viewModel.Model == null)
                {
                    continue;
                }

                if (_serviceListRequest.SelectedItem.Equals(viewModel.Model))
                {
                    return viewModel;
                }
            }

            return null;
        }

        protected override void SetSelectedViewModel(BaseViewModel value)
        {
            // A null view model, or one whose Model is not a TItemModelType, clears the request's
            // selection by writing the type's default.
            _serviceListRequest.SelectedItem = (value?.Model is TItemModelType model ? model : default);
            base.SetSelectedViewModel(value);
        }
        
        protected virtual void ServiceListRequest_ResultList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var viewModels = new List<TItemViewModelType>();
            // For an Add, only the models from NewStartingIndex to the end become new view models.
            // For example, with 25 results and an Add at index 20, indexes 20 to 24 produce five
            // view models and SetItems is told to append. Any other action rebuilds view models
            // for all results from index 0.
            var loopStartIndex = e.Action == NotifyCollectionChangedAction.Add ? e.NewStartingIndex : 0;
            for (var i = loopStartIndex; i < _serviceListRequest.ResultList.Count; i++)
            {
                var model = _serviceListRequest.ResultList[i];
                AddViewModelsForResultItem(model, viewModels);
            }

            SetItems(viewModels, e.Action == NotifyCollectionChangedAction.Add);
        }

        /// <summary>
        /// Overridable, so one model can yield several view models or none. CreateViewModel throws
        /// when the factory returns null.
        /// </summary>
        protected virtual void AddViewModelsForResultItem(TItemModelType model, List<TItemViewModelType> viewModels)
        {
            var itemViewModel = CreateViewModel<TItemViewModelType>(model);
            viewModels.Add(itemViewModel);
        }

        protected virtual void HandleAppendException(Exception exception)
        {

        }

        private void ServiceListRequest_OnIsAppendingChanged(bool obj)
        {
            MainThreadDispatcher.Invoke(() =>
            {
                OnPropertyChanged("IsAppending");
            });
        }

        private void ServiceListRequest_OnThrewException(Exception e)
        {
            // An exception reaches HandleAppendException only while the request's Exception
            // property is null.
            if (_serviceListRequest.Exception != null)
            {
                return;
            }

            HandleAppendException(e);
        }
    }
}
