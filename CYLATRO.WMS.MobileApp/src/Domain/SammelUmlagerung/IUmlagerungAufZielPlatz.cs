using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    /// <summary>
    /// The transfer of a collective transfer straight onto a target location.
    /// </summary>
    public interface IUmlagerungAufZielPlatz : IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey>
    {
    }
}
