/*
 * A two-valued mode that a domain uses to choose between its Bestellung and Lieferant variants.
 */
namespace CYLATRO.WMS.MobileApp.Domain
{
    public enum BestellungOrLieferantDomainMode
    {
        Bestellung,
        Lieferant
    }
}
