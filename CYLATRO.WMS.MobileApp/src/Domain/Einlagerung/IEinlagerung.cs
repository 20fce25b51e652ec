using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Einlagerung
{
  /// <summary>
  /// A restock: a transfer from a goods-in location with restock article info.
  /// </summary>
  public interface IEinlagerung : IUmlagerung<WarenBuchungArtikelInfoEinlagerung>
  {
  }
}
