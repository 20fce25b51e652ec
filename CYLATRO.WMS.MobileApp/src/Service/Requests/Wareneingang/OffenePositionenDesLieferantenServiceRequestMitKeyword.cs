/*
 * Inherits all behaviour from OffenePositionenDesLieferantenServiceRequest and only adds the
 * IOffenePositionenDesLieferantenServiceRequestMitKeyword interface.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class OffenePositionenDesLieferantenServiceRequestMitKeyword : OffenePositionenDesLieferantenServiceRequest, IOffenePositionenDesLieferantenServiceRequestMitKeyword
{
    public OffenePositionenDesLieferantenServiceRequestMitKeyword(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
    }
}
