/*
 * Declares the information workflow for an article, a box place or a storage location: the objects
 * currently shown, read-only service requests for changing or deleting default places, article
 * details, single inventories and images, and actions that start those requests or box swaps.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;


namespace CYLATRO.WMS.MobileApp.Domain.Info
{
    public interface IInfoDomain : IDomainModel, INotifyPropertyChanged
    {
        Artikel Artikel { get; set; }
        BoxPlatz BoxPlatz { get; set; }
        WarenLagerPlatz Lagerplatz { get; set; }
        IChangeVorgabeplatzServiceRequest ChangeVorgabeplatzServiceRequest { get; }
        IDeleteVorgabeplatzServiceRequest DeleteVorgabeplatzServiceRequest { get; }
        IChangeArtikelDetails ChangeArtikelDetailServiceRequest { get; }
        ICreateSingleInventurServiceRequest CreateInventurServiceRequest { get; }
        IAddArtikelImageServiceRequest AddArtikelImageServiceRequest { get; }

        /// <summary>
        /// Settable callback that receives the article detail to change; a consumer assigns it to
        /// react when a detail change is requested.
        /// </summary>
        System.Action<ArtikelDetail> OnChangeArtikelDetailRequested { get; set; }

        void CreateInventur(WarenLagerPlatz platz);
        void AddArtikelImage(FileImage image);
        void ChangeArtikelImage(FileImage image);
        void OpenSwapBox(BoxPlatzAllInfo selectedBox);
        /// <summary>
        /// Takes two all-info boxes, while SwapBoxes takes plain box places.
        /// </summary>
        void SwapedBoxSelected(BoxPlatzAllInfo firstBox, BoxPlatzAllInfo secondBox);
        void SwapBoxes(BoxPlatz firstBox, BoxPlatz secondBox);
        void ShowArtikelInBox(BoxPlatz selectedBox);
    }
}
