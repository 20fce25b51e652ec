/*
 * A replenishment search hit with a name, an order count, an article amount and a result type.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
    public class NachschubSearchResult : KeyObject
    {
        public string Name { get; set; }
        public int AnzahlAuftrage { get; set; }
        public decimal ArtikelMenge { get; set; }
        public NachschubSearchResultType ResultTyp { get; set; }
    }
}
