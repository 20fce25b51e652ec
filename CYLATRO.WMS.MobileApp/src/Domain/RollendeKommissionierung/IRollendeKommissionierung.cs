/*
 * Declares rolling picking on a picking cart, extending the common pick domain: read-only requests
 * to start pick lists, swap boxes and repack boxes, the current cart, the picked quantity, and
 * steps for selecting, swapping, repacking and listing boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;

namespace CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung
{
    public interface IRollendeKommissionierung : IPickDomain, IDomainModel, INotifyPropertyChanged
    {
        IStartPicklisteServiceRequest StartPicklisteServiceRequest { get; }
        IBoxenTauschenServiceRequest BoxenTauschenServiceRequest { get; }
        IBoxenUmpackenServiceRequest BoxenUmpackenServiceRequest { get; }
        Kommissionierwagen Kommissionierwagen { get; set; }
        /// <summary>
        /// Getter-only; callers read the picked quantity but cannot set it.
        /// </summary>
        decimal PickedMenge { get; }

        void SelectBoxFinished(int boxPlatzKey);
        void BoxenRequested();
        void SwapBoxes(BoxPlatz firstBox, BoxPlatz secondBox);
        void BoxenUmpacken();
        void BoxenSelected(List<BoxPlatzAllInfo> markedBoxes);
        /// <summary>
        /// The caller passes the title, icon and action for the done button, so the caller decides
        /// how the list view finishes.
        /// </summary>
        void ShowArtikelList(BoxPlatz selectedBox, string doneButtonTitle, string doneIcon, Action doneCommand);
        void DeletePickliste(Kommissionierwagen kommissionierwagen);
    }
}
