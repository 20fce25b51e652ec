/*
 * Handles supplier selection and order takeover on a goods-receipt page. Choosing a supplier marks
 * it selected, records it in the view model's additional information and cancels any pending
 * takeover. A takeover on a WE page waits three seconds, then runs either the order command or a
 * barcode takeover, depending on whether that wait was cancelled.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model.Interface;
using CYLATRO.WMS.MobileApp.Service.Dialog;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using CYLATRO.WMS.MobileApp.Xamarin.View.Data;
using CYLATRO.WMS.MobileApp.Xamarin.View.TableViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
    {
        void Search_Completed(object sender, EventArgs e)
        {
            // The sender is cast straight to the cell view model, so any other sender type throws.
            ExecuteSearch(((TableAlternateViewCell<LieferantViewModel>.ViewModel)sender).Cell.DataContext);
        }

        #region Private Members

        private async Task OnSelectLieferantAsync(CYLATRO.WMS.MobileApp.ViewModel.Wareneingang.LieferantViewModel lieferant)
        {
            await ActivityExecutor.ExecuteAsync(async (cts) =>
            {
                LieferantenTable.TableView.Focus();
                if (lieferant != null)
                {
                    // Only the entry equal to the chosen supplier stays selected; all others are
                    // cleared.
                    for (int i = 0;  i < ViewModel.LieferantenListe.Count; i++) ViewModel.LieferantenListe[i].IsSelected = Equals(ViewModel.LieferantenListe[i], lieferant);

                    lieferant.IsSelected = true;
                    lieferant.IsNew = false;
                }

                LieferantenTable.TableView.ItemsSource = ViewModel.LieferantenListe;
                // Without a chosen supplier, a new supplier is built from the raw input value.
                ViewModel.AdditionalInformations.Lieferant = lieferant?.Lieferant ?? new CYLATRO.WMS.MobileApp.Model.Lieferant.Lieferant()
                {
                    LieferantNr = ViewModel.InputValue,
                };
                // This cancels a takeover still in its waiting period, which switches it to the
                // barcode path.
                _lieferantUebernahmeCts?.Cancel();
            }, lieferant is null ? Controls : Cancel, null, false, false);
        }

        private async Task OnBestelleungUebernehemenAsync()
        {
            // Stops when there is no supplier list or it is empty.
            if ((ViewModel?.LieferantenListe?.Count ?? 0) <= 0) return;
            if (!ViewModel?.LieferantenListe?.Any(_ => _.IsSelected) ?? false) return;

            // The token is kept in the field so a supplier selection can cancel this run.
            var cts = _lieferantUebernahmeCts = new CancellationTokenSource();
            await ActivityExecutor.ExecuteAsync(async () =>
            {
                if (ViewModel.Type == ClientLib.FunctionBlockType.WE)
                {
                    // The delay does not observe the token, so a cancel during the wait does not
                    // cut it short.
                    await Task.Delay(cts.Token.IsCancellationRequested ? 1 : 3000);//for scan sequence
                    // An uncancelled wait runs the order command; a cancelled one takes over the
                    // input value as a barcode.
                    if (!cts.Token.IsCancellationRequested)
                        ExecuteBestellungCommand();
                    else
                        WEBarcodeUebernahme(ViewModel.InputValue);
                }
            },
                uploadOfflineData: false,
                isBackgroundActivity: false);
        }

        #endregion
    }
}
