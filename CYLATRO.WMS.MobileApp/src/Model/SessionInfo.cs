/*
 * Groups what a session carries: the user's rights as MobileRechtKey values, warehouse options,
 * licences, contact details, feature flags and the warehouse name. No list is created here, so
 * each is null until assigned.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class SessionInfo
	{
		#region Properties

		public List<Berechtigung.MobileRechtKey> BenutzerRechte { get; set; }

		public ClientWarenLagerOptions Optionen { get; set; }

		public ClientLizenzen Lizenzen { get; set; }

		public BenutzerContactDetails BenutzerContactDetails { get; set; }

		public List<FeatureFlags> FeatureFlags { get; set; }

		public string LagerName { get; set; }

		#endregion
	}
}
