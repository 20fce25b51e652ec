/*
 * Extends the put-away data with the key of the storage place that receives the goods.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class EinlagerungForFake : Einlagerung
    {
        public int WarenLagerPlatzKey { get; set; }
    }
}
