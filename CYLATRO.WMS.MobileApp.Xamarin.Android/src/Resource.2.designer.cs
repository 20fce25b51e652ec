#pragma warning disable 1591

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
	public partial class Resource
	{
		public partial class Styleable
		{

			private Styleable()
			{
			}
		}

		public partial class Xml
		{
			
			// aapt resource value: 0x7f0f0000
			public const int chart_palettes_dark_selected = 2131886080;
			
			// aapt resource value: 0x7f0f0001
			public const int chart_palettes_default_dark = 2131886081;
			
			// aapt resource value: 0x7f0f0002
			public const int chart_palettes_default_light = 2131886082;
			
			// aapt resource value: 0x7f0f0003
			public const int chart_palettes_light_selected = 2131886083;
			
			// aapt resource value: 0x7f0f0004
			public const int file_paths = 2131886084;
			
			// aapt resource value: 0x7f0f0005
			public const int image_share_filepaths = 2131886085;
			
			// aapt resource value: 0x7f0f0006
			public const int standalone_badge = 2131886086;
			
			// aapt resource value: 0x7f0f0007
			public const int standalone_badge_gravity_bottom_end = 2131886087;
			
			// aapt resource value: 0x7f0f0008
			public const int standalone_badge_gravity_bottom_start = 2131886088;
			
			// aapt resource value: 0x7f0f0009
			public const int standalone_badge_gravity_top_start = 2131886089;
			
			// aapt resource value: 0x7f0f000a
			public const int standalone_badge_offset = 2131886090;
			
			// aapt resource value: 0x7f0f000b
			public const int xamarin_essentials_fileprovider_file_paths = 2131886091;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Xml()
			{
			}
		}
	}
}

#pragma warning restore 1591
