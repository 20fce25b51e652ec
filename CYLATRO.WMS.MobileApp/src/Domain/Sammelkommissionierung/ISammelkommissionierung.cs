/*
 * Declares collective picking on the common pick domain, with read-only requests to start a pick
 * list by id or by number and the last picked list number.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    public interface ISammelkommissionierung : IPickDomain, IDomainModel, INotifyPropertyChanged
    {
        IStartPicklisteByIdServiceRequest StartPicklisteByIdServiceRequest { get; }
        IStartPicklisteByNumberServiceRequest StartPicklisteByNumberServiceRequest { get; }
        string LastPickedPicklistenNr { get; }

        void StartPickliste(int key);
        /// <summary>
        /// The string overload accepts either a pick list number or an order number.
        /// </summary>
        void StartPickliste(string picklisteOrBestellNr);
        void DeletePickliste(Pickliste pickliste);
    }
}
