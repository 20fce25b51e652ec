/*
 * Nested style resource class whose IDs the Android runtime refreshes once, before first use;
 * missing-doc warnings stay suppressed.
 */
#pragma warning disable 1591

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
	public partial class Resource
	{
		
		public partial class Style
		{

			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private constructor stops code outside Resource from creating instances.
			/// </summary>
			private Style()
			{
			}

		}
		
		
	}
}
#pragma warning restore 1591
