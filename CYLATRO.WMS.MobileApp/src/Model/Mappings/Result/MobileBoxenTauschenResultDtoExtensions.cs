/*
 * Maps the result of swapping two boxes and converts both box slots with the BoxPlatz mappers.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Result
{
    public static class MobileBoxenTauschenResultDtoExtensions
    {
        public static BoxenTauschenResult Map(this MobileBoxenTauschenResultDto source)
        {
            return new BoxenTauschenResult
            {
                FromBoxPlatz = source.FromBoxPlatz?.Map(),
                ToBoxPlatz = source.ToBoxPlatz?.Map(),
                AreBoxesEmpty = source.AreBoxesEmpty
            };
        }
    }
}
