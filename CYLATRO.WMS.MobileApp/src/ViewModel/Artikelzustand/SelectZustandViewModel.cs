/*
 * Condition selection step: lists the conditions available for the article chosen earlier,
 * preselects the article's current condition and writes the user's choice to the shared domain.
 * The list request takes its ArtikelId from the domain's current booking, at construction and
 * again on Reset, with 0 when there is none. Event handlers are attached while the page is shown
 * and detached when it leaves.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class SelectZustandViewModel : PageViewModel
    {
        private readonly IArtikelzustandDomain _artikelzustand;

        public SelectZustandViewModel(IPageViewModelParams parameters, IArtikelzustandDomain artikelzustand) : base(parameters)
        {
            this._artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));

            this.Title = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectZustand_Title));
            this.ZustandListViewModel = this.CreateSubViewModel<ZustandListView>();

            this.ZustandListViewModel.ServiceListRequest.ArtikelId = artikelzustand.CurrentWarenBuchung?.Artikel?.Key ?? 0;
            this.ZustandListViewModel.Title = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectZustandList_Title));
        }

        public ZustandListView ZustandListViewModel { get; set; }

        public override void Reset()
        {
            base.Reset();

            this.ZustandListViewModel.ServiceListRequest.ArtikelId = this._artikelzustand.CurrentWarenBuchung?.Artikel?.Key ?? 0;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are attached before Refresh so the success handler sees the result of this
            // load. OnDisappearing removes them again, which keeps a single subscription per
            // appearance.
            this.ZustandListViewModel.ServiceListRequest.OnSucceeded += ServiceListRequestOnOnSucceeded;
            this.ZustandListViewModel.OnSelectedItemChanged += ZustandListViewModelOnOnSelectedItemChanged;

            this.ZustandListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this.ZustandListViewModel.Cancel();
            this.ZustandListViewModel.ServiceListRequest.OnSucceeded -= ServiceListRequestOnOnSucceeded;
            this.ZustandListViewModel.OnSelectedItemChanged -= ZustandListViewModelOnOnSelectedItemChanged;
        }

        private void ServiceListRequestOnOnSucceeded()
        {
            // Marks the entry whose key matches the current article's condition; if no entry
            // matches, nothing is marked.
            var currentZustand = this.ZustandListViewModel.Items.FirstOrDefault(z => z.DefinedModel.Key == this._artikelzustand.CurrentArtikel.ArtikelZustand?.Key);

            if (currentZustand != null)
            {
                currentZustand.IsSelected = true;
            }
        }

        private void ZustandListViewModelOnOnSelectedItemChanged(ZustandViewModel selectedZustand)
        {
            // The null check ignores a cleared selection, including one that may arise from
            // resetting SelectedItem below.
            if (selectedZustand != null)
            {
                this._artikelzustand.ArtikelZustand = selectedZustand.DefinedModel;
                this.ZustandListViewModel.SelectedItem = null;
            }
        }
    }
}
