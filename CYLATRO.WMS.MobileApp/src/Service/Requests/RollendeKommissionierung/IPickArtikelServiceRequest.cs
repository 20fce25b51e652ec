
/*
 * A same-named subtype; qualifying the base with Kommissionierung keeps it from resolving to this
 * interface itself.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IPickArtikelServiceRequest : Kommissionierung.IPickArtikelServiceRequest
    {
    }
}
