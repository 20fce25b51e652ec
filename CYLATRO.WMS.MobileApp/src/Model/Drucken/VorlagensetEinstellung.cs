/*
 * Observable print settings with two printer names and two copy counts, paired by their 1 and 2
 * suffixes, as plain auto-properties.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.Drucken;

public class VorlagensetEinstellung : ObservableObject
{
    public string Drucker1 { get; set; }
    public string Drucker2 { get; set; }
    public int Kopien1 { get; set; }
    public int Kopien2 { get; set; }
}
