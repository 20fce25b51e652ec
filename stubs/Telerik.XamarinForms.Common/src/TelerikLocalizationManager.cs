// Stand-in for Telerik's TelerikLocalizationManager: holds the resource manager the app hands in for the controls' texts.
using System.Resources;

namespace Telerik.XamarinForms.Common
{
	public class TelerikLocalizationManager
	{
		private static TelerikLocalizationManager _manager;

		public static TelerikLocalizationManager Manager
		{
			get => _manager ?? (_manager = new TelerikLocalizationManager());
			set => _manager = value;
		}

		public ResourceManager ResourceManager { get; set; }
	}
}
