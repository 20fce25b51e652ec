/*
 * Einlagerung is an Umlagerung specialised to WarenBuchungArtikelInfoEinlagerung and marked as
 * IEinlagerung. It adds no members of its own and hands all three constructor dependencies
 * unchanged to the base class.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Einlagerung
{

  public class Einlagerung: Umlagerung<WarenBuchungArtikelInfoEinlagerung>, IEinlagerung
  {
    public Einlagerung(ILocalizationProvider localizationProvider, IUmlagerungServiceRequest umlagerungServiceRequest, IPlatzUmlagerungServiceRequest platzUmlagerungServiceRequest) : base(localizationProvider, umlagerungServiceRequest, platzUmlagerungServiceRequest)
    {
    }
  }
}
