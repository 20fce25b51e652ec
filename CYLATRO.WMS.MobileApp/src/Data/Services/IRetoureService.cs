using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// Retoure Service Interface
    /// </summary>
    public interface IRetoureService
    {
        /// <summary>
        /// Get all Orders for Retoure with Search options
        /// </summary>
        /// <param name="cancellationToken"> cancellation token</param>
        /// <param name="searchKeyWord"> provide a string, The KeyWord should not be empty. </param>
        /// <param name="match"> type of the string recieved into searchKeyword:
        ///<list type="bullet">
        ///<item> 
        ///    <term> <see cref="InfoSearchMatch.Equal"/>:</term>
        ///    <description> Input value must exactly match the database value.</description>
        ///</item>
        ///<item >
        ///    <term> <see cref="InfoSearchMatch.BeginsWith"/>:</term>
        ///    <description>  The database value must begin with the input value.  </description>
        ///</item>
        ///<item>
        ///    <term> <see cref="InfoSearchMatch.Contains"/>:</term>
        ///    <description> The database value contains the input value somewhere.  </description>
        ///</item>
        ///</list>
        /// </param>
        /// <param name="types">
        /// types are use in Where clause
        ///<list type="bullet">
        ///<item> 
        ///    <term> <see cref="InfoSearchType.B_Number"/>:</term>
        ///    <description> Bestellnummer  </description>
        ///</item>
        ///<item >
        ///    <term> <see cref="InfoSearchType.Name"/>:</term>
        ///    <description>  Name  </description>
        ///</item>
        ///<item>
        ///    <term> <see cref="InfoSearchType.Trackingcode"/>:</term>
        ///    <description>  Trackingcode  </description>
        ///</item>
        ///<item >
        ///    <term> <see cref="InfoSearchType.Paketmarke"/>:</term>
        ///    <description> Paketmarke </description>
        ///</item>
        ///<item>
        ///    <term> <see cref="InfoSearchType.K_Number"/>:</term>
        ///    <description>  KundenNummer  </description>
        ///</item>
        ///</list>
        /// </param>
        Task<List<Auftrag>> GetAuftraegeForRetoureAsync(CancellationToken cancellationToken, string searchKeyWord, InfoSearchMatch match, InfoSearchType[] types, int start, int length);
        /// <summary>
        /// Deletes one return position by its key and reports the outcome in a result object.
        /// </summary>
        Task<DeleteRetoureResult> DeleteRetoureAsync(CancellationToken cancellationToken, int retourePosKey);
        /// <summary>
        /// Resets a whole return by its key and returns a decimal value.
        /// </summary>
        Task<decimal> ResetRetoureAsync(CancellationToken cancellationToken, int retoureKey, Guid identifier);
    }
}
