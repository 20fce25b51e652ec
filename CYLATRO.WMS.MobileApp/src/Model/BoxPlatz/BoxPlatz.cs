/*
 * Keyed box slot model; AssignValuesFromObject copies Key and BoxPlatzId from another instance,
 * which must not be null.
 */
namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

public class BoxPlatz : KeyObject
{
    public string BoxPlatzId { get; set; }
    public virtual void AssignValuesFromObject(BoxPlatz other)
    {
        Key = other.Key;
        BoxPlatzId = other.BoxPlatzId;
    }
}
