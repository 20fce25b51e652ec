/*
 * Base for article selection pages. It creates the article input sub-view-model in its
 * constructor, asks for the ready sound on appearing and focus on the field "ArtikelNummer", and
 * sends Bluetooth input to that sub-view-model. The finish and not-found handlers are attached
 * only when the page is pushed and detached when it is popped or disposed, so they stay attached
 * while other pages cover this one.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public abstract class SelectArtikelViewModel<TArtikel, TArtikelInfo> : AdditionalOptionsPage
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        /// <summary>
        /// ArtikelEingabe is created here, before any derived constructor body runs, so derived
        /// constructors can configure it.
        /// </summary>
        protected SelectArtikelViewModel(IPageViewModelParams parameters, VorlagensetTyp[] druckVorlagensetTyp = null, params WorkflowObjectId[] mode) : base(parameters, druckVorlagensetTyp, mode)
        {
            DoPlayReadySoundOnAppearing = true;
            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<TArtikel, TArtikelInfo>>();
            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public ArtikelEingabeViewModel<TArtikel, TArtikelInfo> ArtikelEingabe { get; }

        /// <summary>
        /// Detaches the handlers in case the page is disposed without being popped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ArtikelEingabe != null)
            {
                ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
                ArtikelEingabe.OnNotFoundException -= ArtikelEingabe_OnNotFoundException;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Attaching only on push keeps a return from a covering page, with isPushed false, from
        /// adding the handlers a second time.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            if (isPushed)
            {
                ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
                ArtikelEingabe.OnNotFoundException += ArtikelEingabe_OnNotFoundException;
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            if (isPopped)
            {
                ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
                ArtikelEingabe.OnNotFoundException -= ArtikelEingabe_OnNotFoundException;
            }
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        /// <summary>
        /// Each derived page decides what to do with a finished article input.
        /// </summary>
        protected abstract void ArtikelEingabe_OnFinished(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);

        /// <summary>
        /// By default a search that finds no article goes to the shared ExceptionHandler.
        /// </summary>
        protected virtual void ArtikelEingabe_OnNotFoundException(NotFoundException e)
        {
            ExceptionHandler.HandleException(e);
        }
    }
}
