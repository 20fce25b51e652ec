/*
 * Adds a net purchase price to the article info with serial numbers used for put-away bookings.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungArtikelInfoEinlagerungDto : MobileWarenBuchungArtikelInfoWithSeriennummerDto
{
    public decimal EkNetto { get; set; }
}
