/*
 * Declares one call that returns the client licences as ClientLizenzen.
 */
using CYLATRO.WMS.MobileApp.Model.Lizenz;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public interface ILizenzService
    {
        ClientLizenzen GetLizenzen();
    }
}
