/*
 * Pairs a category of the generic, unconstrained type with a decimal value.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;

public class MobileCategoryDataDto<TCategoryEnum>
{
    public TCategoryEnum CategorieType { get; set; }

    public decimal Value { get; set; }
}
