/*
 * An MhdCharge with an IsCutNeeded flag, which AssignValuesFrom copies only when the source is
 * also an MhdChargeForPickliste.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class MhdChargeForPickliste : MhdCharge
	{
		public bool IsCutNeeded { get; set; }

		public override void AssignValuesFrom(MhdCharge other)
		{
			base.AssignValuesFrom(other);
			if (other is MhdChargeForPickliste mhdCharge)
			{
				IsCutNeeded = mhdCharge.IsCutNeeded;
			}
		}
	}
}
