using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Controls cutting partial quantities for an order during picking.
    /// </summary>
    public interface IAuftragZuschnittDomain
    {
        /// <summary>
        /// The number of pieces cut so far.
        /// </summary>
        decimal ZugeschnitteneStuekzahl { get; }

        SubsetAuftrag AuftragInProgress { get; }
        
        List<ArtikelSubsetValue> SubsetDimensionInProgress { get; }

        string SubsetInProgress { get; }


        /// <summary>
        /// These service requests load subsets, partial stock and the partial quantity of an order.
        /// </summary>
        IGetPicklistenSubsetsForSubset AuftragSubsetsServiceRequest { get; }
        IGetTeilmengenBestandServiceRequest BestandServiceRequest { get; }
        IGetTeilmengeFromAuftragServiceRequest TeilmengeFromAuftragServiceRequest { get; }

        /// <summary>
        /// The inputs collected for the subset being worked on.
        /// </summary>
        List<SubsetPickInput> SubsetInputList { get; }


        string SelectedSubsetNumber { get; set; }

        /// <summary>
        /// event for changing in progress status
        /// </summary>
        Action SubsetInProgressIsChanged { get; set; }

        /// <summary>
        /// event for changing the order lines
        /// </summary>
        Action AuftragListChanged { get; set; }

        /// <summary>
        /// Raised when the subset input list changes.
        /// </summary>
        Action SubsetInputListChanged { get; set; }

        /// <summary>
        /// executed after confirming number in ZuschnittView 
        /// </summary>
        /// <param name="dimensionKey">key of dimension unit</param>
        /// <param name="auftragValue">order quantity</param>
        /// <param name="restValue">order quantity - home quantity </param>
        /// <param name="measurementUnitKey"> measurement unit key </param>
        /// <param name="finish"> true is all is cuted, false if not</param>
        void ConfirmZuschnitt(int dimensionKey, decimal auftragValue, decimal restValue, int measurementUnitKey, bool finish);

        /// <summary>
        /// Fills in the values of the subset that is in progress.
        /// </summary>
        void SetSubsetValues();
        void ConfirmSubsetInProgress();

        /// <summary>
        /// Inputs are removed and edited by their dimension string.
        /// </summary>
        void RemoveSubsetInput(string subsetDimensionen);

        void EditSubsetInput(string subsetDimensionen);
    }
}
