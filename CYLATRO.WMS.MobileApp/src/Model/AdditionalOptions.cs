/*
 * Bundles print template sets and workflow events in two lists; neither list is created here, so
 * each stays null until assigned.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Drucken;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class AdditionalOptions
	{
		#region Properties

		public List<Vorlagenset> DruckVorlagenSets { get; set; }

		public List<EventInfo> WorkflowEvents { get; set; }

		#endregion
	}
}
