/*
 * Outcome of swapping two box places: source, target, and whether the boxes are empty.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Result
{
    public class BoxenTauschenResult
    {
        public BoxPlatz.BoxPlatz FromBoxPlatz { get; set; }

        public BoxPlatz.BoxPlatz ToBoxPlatz { get; set; }

        public bool AreBoxesEmpty { get; set; }
    }
}
