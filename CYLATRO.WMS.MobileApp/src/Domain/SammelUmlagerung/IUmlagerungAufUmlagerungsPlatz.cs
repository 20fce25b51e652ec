using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    /// <summary>
    /// The transfer of a collective transfer onto the transfer location.
    /// </summary>
    public interface IUmlagerungAufUmlagerungsPlatz : IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey>
    {
    }
}
