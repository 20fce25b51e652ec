/*
 * Adds a RetourenStatusTyp to the keyed, named RetourenStatus.
 */
namespace CYLATRO.WMS.MobileApp.Model.Retoure
{
    public class RetoureStatusForFake : RetourenStatus
    {
        public RetourenStatusTyp StatusTyp { get; set; }
    }
}
