/*
 * Keyed template set with a Name and its VorlagensetTyp.
 */
namespace CYLATRO.WMS.MobileApp.Model.Drucken;


public class Vorlagenset : KeyObject
{
    public string Name { get; set; }
    public VorlagensetTyp VorlagensetTyp { get; set; }
}
