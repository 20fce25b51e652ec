/*
 * Holds the app version and package name and builds a display title from the major and minor
 * version only, e.g. version 3.7.2 gives "CYLATRO WMS-Mobile 3.7".
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class ApplicationInfo
	{
		#region Properties

		public Version Version { get; set; }

		public string PackageName { get; set; }

		public string DisplayAppName => $"CYLATRO WMS-Mobile {Version.Major}.{Version.Minor}";

		#endregion
	}
}
