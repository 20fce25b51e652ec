using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Permanent inventory offered while working on a bin.
    /// </summary>
    public interface IPermanentInventur
    {
        /// <summary>
        /// Checks an article on a bin for permanent inventory.
        /// </summary>
        ICheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest GetArtikelServiceRequest { get; }
        ICloseCurrentAndGetNextBinServiceRequest CloseCurrentAndGetNextBinServiceRequest { get; }
        ICreateAndCompleteInventurServiceRequest CreateAndCompleteInventurServiceRequest { get; }
        ICreateSingleInventurServiceRequest CreateInventurServiceRequest { get; }

        /// <summary>
        /// Called when the inventory step is finished, whichever choice was made.
        /// </summary>
        Action OnFinished { get; set; }

        /// <summary>
        /// Set this to 'true' to skip the Permanent Inventur. 'True' => the Inventur won't be suspended when you press 'Start', instead you will immediatly proceed with startmethod of the IPermanentInventuralProcess.
        /// </summary>
        bool SkipPermanentInventurEnabled { get; set; }
        /// <summary>
        /// Creates a single inventory.
        /// </summary>
        void CreateInventur();
        /// <summary>
        /// Skips creating an inventory.
        /// </summary>
        void DontCreateInventur();
        /// <summary>
        /// Creates an inventory and completes it in one step.
        /// </summary>
        void CreateAndCompleteInventur();
    }
}
