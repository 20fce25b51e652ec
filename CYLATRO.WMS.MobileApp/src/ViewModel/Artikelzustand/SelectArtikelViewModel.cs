/*
 * Article selection step for changing an article's condition on a chosen storage place. Both
 * search requests are limited to the storage place held in the shared IArtikelzustandDomain, at
 * construction and again on Reset. When an entry is confirmed, ContinueWithArtikelEingabe rejects
 * subset articles, enforces the comment if required and narrows the article's children to the
 * entered batch and best-before date. If several children remain, it lets the user choose among
 * them. SetCurrentArtikel then writes the comment, the booking and the article into the domain
 * object for the following steps.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer, ArtikelPreviewWithZustand>
    {
        private readonly IArtikelzustandDomain _artikelzustand;

        public SelectArtikelViewModel(IPageViewModelParams parameters, IArtikelzustandDomain artikelzustand, IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest, IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest findArtikelWithZustandAufWarenLagerPlatzServiceRequest)
            : base(parameters, findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest, findArtikelWithZustandAufWarenLagerPlatzServiceRequest)
        {
            this._artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));

            // A missing storage place yields id 0 for both requests.
            findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest.WarenLagerPlatzId = artikelzustand.LagerPlatz?.Key ?? 0;

            findArtikelWithZustandAufWarenLagerPlatzServiceRequest.WarenLagerPlatzId = artikelzustand.LagerPlatz?.Key ?? 0;

            this.ArtikelEingabe.IsCommentVisible = true;
            this.ArtikelEingabe.DoCheckForMhdLizenz = false;
            this.ArtikelEingabe.RequiresAlwaysSeriennummerInput = true;

            this.Title = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectArtikel_Title));
        }

        /// <summary>
        /// Re-applies the storage place after the base reset, because the domain's LagerPlatz can
        /// change after construction. The type checks skip requests of any other type.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if (this.ArtikelEingabe.FindArtikelServiceRequest is IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest)
            {
                findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest.WarenLagerPlatzId = this._artikelzustand.LagerPlatz?.Key ?? 0;
            }

            if (this.ArtikelAufPlatzListViewModel.ServiceListRequest is IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest findArtikelWithZustandAufWarenLagerPlatzServiceRequest)
            {
                findArtikelWithZustandAufWarenLagerPlatzServiceRequest.WarenLagerPlatzId = this._artikelzustand.LagerPlatz?.Key ?? 0;
            }
        }

        protected override void ContinueWithArtikelEingabe(WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
        {
            // Subset articles are rejected with a fixed, non-localized message before any other
            // check runs.
            if (buchungArtikel.Artikel.IsTeilmengenArtikel)
            {
                var teilmengenMessage = "Zustand von Artikeln mit Teilmengen kann noch nicht geändert werden!";
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, teilmengenMessage);
                return;
            }

            // The comment is required only when the user's options demand it. Focus moves to the
            // comment field so it can be filled in directly.
            if (this.UserStateViewModel?.UserState?.Options?.IstKommentarPflichtArtikelZustandAendern == true && string.IsNullOrWhiteSpace(this.ArtikelEingabe.Comment))
            {
                var message = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectArtikel_Kommentar_Fehlt));
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
                this.ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
                return;
            }

            // A child must match the entered batch if it is a batch article and the entered
            // best-before date if it is an Mhd article. Children without these flags pass
            // unfiltered.
            var children = buchungArtikel.Artikel.Children.Where(a => (!a.IsChargeArtikel || a.ChargeNummer == buchungArtikel.ArtikelInfo.Charge) && (!a.IsMhdArtikel || a.Mhd == buchungArtikel.ArtikelInfo.Mhd)).ToList();

            // With several matches the user picks from an action sheet. Cancel does nothing and
            // All uses the whole entry. Each child gets a button labelled with its retoure number
            // and reason when RetourePosition is above 0, or the localized non-retoure text
            // otherwise.
            if (children.Count > 1)
            {
                var actionSheetItems = children.Select(a =>
                {
                    var artikelWithZustand = a as ArtikelWithZustandAufWarenLagerPlatzItem;

                    return new ActionSheetButton(
                        artikelWithZustand?.RetourePosition > 0 ? $"{artikelWithZustand.RetoureNummer} - {artikelWithZustand.Grund}" : this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.ArtikelWithZustand_RetoureCombination_NonRetoure)),
                        () =>
                        {
                            SetCurrentArtikel(new WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer>(artikelWithZustand, buchungArtikel.ArtikelInfo));
                        }
                    );
                }).ToArray();

                ActionSheetService.DisplayActionSheet(
                    this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectArtikel_RetoureEinzelnAlert_Title)),
                    new ActionSheetButton(
                        this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectArtikel_RetoureEinzelnAlert_Cancel))
                    ),
                    new ActionSheetButton(
                        this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectArtikel_RetoureEinzelnAlert_All)),
                        () =>
                        {
                            SetCurrentArtikel(buchungArtikel);
                        }
                    ),
                    actionSheetItems
                );
            }
            else if (children.FirstOrDefault() is ArtikelWithZustandAufWarenLagerPlatzItem entryChild)
            {
                SetCurrentArtikel(new WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer>(entryChild, buchungArtikel.ArtikelInfo));
            }
            else
            {
                SetCurrentArtikel(buchungArtikel);
            }
        }

        /// <summary>
        /// Returns the storage place for every template type, or null if none is set.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return this._artikelzustand?.LagerPlatz;
        }

        /// <summary>
        /// Stores a new ArtikelWithZustandAufWarenLagerPlatzItem filled through AssignValuesFrom as
        /// CurrentArtikel, a separate object from the booking's own article. The comment and the
        /// booking are stored alongside it, and the condition step reads them later.
        /// </summary>
        private void SetCurrentArtikel(WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
        {
            var currentArtikel = new ArtikelWithZustandAufWarenLagerPlatzItem();
            currentArtikel.AssignValuesFrom(buchungArtikel.Artikel);

            this._artikelzustand.Comment = this.ArtikelEingabe.Comment;
            this._artikelzustand.CurrentWarenBuchung = buchungArtikel;
            this._artikelzustand.CurrentArtikel = currentArtikel;
        }
    }
}
