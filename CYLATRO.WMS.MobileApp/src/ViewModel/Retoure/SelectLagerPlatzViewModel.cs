/*
 * Lets the user choose the storage place for a returned article, reusing the generic article
 * storage-place page and redirecting its hooks to the shared return domain. The comment, the
 * current article info and the article object are read from and written to that domain. The chosen
 * place is stored in the domain's LagerPlatz, either from typed text or from the lookup request's
 * result. The instruction line is rebuilt from the domain's article data at construction and on
 * every appearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Retoure;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class SelectLagerPlatzViewModel : SelectLagerPlatzForArtikelViewModel
    {
        private readonly IRetoureDomain _retoureDomain;

        /// <summary>
        /// Only the article label template set and the article workflow object are offered. Both
        /// GetCurrentObjekt overloads answer with the return's article whatever is asked.
        /// </summary>
        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzServiceRequest selectLagerPlatz, IRetoureDomain retoureDomain) : base(parameters, selectLagerPlatz, new[] { VorlagensetTyp.ArtikelEtikett }, new[] { WorkflowObjectId.Artikel })
        {
            _retoureDomain = retoureDomain ?? throw new ArgumentNullException(nameof(retoureDomain));

            Title = LocalizationProvider.Localize("Retoure_SelectLagerPlatz_Title");
            UpdateInstruction();
            LagerPlatzTitle = LocalizationProvider.Localize("Retoure_SelectLagerPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("Retoure_SelectLagerPlatz_Comment");
            SubmitButtonText = LocalizationProvider.Localize("Retoure_SelectLagerPlatz_Submit_Button_Title");

            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Retoure_SelectLagerPlatz_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Retoure_SelectLagerPlatz_BelegtePlaetze");
            DesiredFocusIdentifier = nameof(ArtikelOrLagerPlatz);
        }

        protected override void SetComment(string value)
        {
            _retoureDomain.Comment = value;
        }

        protected override string GetComment()
        {
            // The null-conditional and the fallback give an empty comment when the domain or its
            // comment is null.
            return _retoureDomain?.Comment ?? string.Empty;
        }

        protected override WarenBuchungArtikelInfoWithArtikelKey GetCurrentArtikelInfo()
        {
            return _retoureDomain.ArtikelInfo;
        }

        protected override void SubmitArtikelOrLagerPlatz()
        {
            // Typed text becomes a place object that carries only its Name; LagerPlatz_OnSucceeded
            // stores the full result of the lookup request instead.
            _retoureDomain.LagerPlatz = new WarenLagerPlatz { Name = ArtikelOrLagerPlatz };
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            _retoureDomain.LagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            ExceptionHandler.HandleException(e);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The instruction is rebuilt here because the domain's article or article info may
            // have changed since construction.
            UpdateInstruction();
        }

        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            return _retoureDomain?.Artikel;
        }

        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return _retoureDomain?.Artikel;
        }

        private void UpdateInstruction()
        {
            Model.Artikel.Artikel artikel = _retoureDomain?.Artikel;

            // Without serial-number article info, or without an article, Instruction keeps its
            // previous value.
            if (!(_retoureDomain?.ArtikelInfo is
                WarenBuchungArtikelInfoWithSeriennummer artikelInfo) || artikel == null)
            {
                return;
            }

            // The parts are joined with " - ". For example, a batch article with serials A1 and A2
            // yields the localized instruction, then the batch, then "A1, A2".
            List<string> style = new List<string>(new[]
                {
                    LocalizationProvider.Localize("Retoure_SelectLagerPlatz_Instruction", artikel.Nummer)
                }
            );

            if (artikel.IsChargeArtikel)
            {
                style.Add(artikelInfo.Charge);
            }

            if (artikel.IsMhdArtikel)
            {
                style.Add(DateTimeFormatter.ToShortDate(artikelInfo.Mhd));
            }

            // Subset dimensions are added only when present, unlike the batch and the Mhd, which
            // are added whenever the article flags them.
            if (artikel.IsTeilmengenArtikel && !string.IsNullOrEmpty(artikelInfo.SubsetDimensionen))
            {
                style.Add(artikelInfo.SubsetDimensionen);
            }

            if (artikel.IsSeriennummerverfolgung)
            {
                // Serial numbers are listed inside their own part, separated by commas rather than
                // by the dash separator.
                style.Add(string.Join(", ", artikelInfo.Seriennummern.Select(s => s.Nummer)));
            }

            Instruction = string.Join(" - ", style);
        }
    }
}
