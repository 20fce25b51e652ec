/*
 * Generic pair of a TCategoryEnum category value and a decimal amount.
 */
namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

public class CategoryData<TCategoryEnum>
{
    public TCategoryEnum CategorieType { get; set; }

    public decimal Value { get; set; }
}
