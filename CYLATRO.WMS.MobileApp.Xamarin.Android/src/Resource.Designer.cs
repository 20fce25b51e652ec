#pragma warning disable 1591

namespace CYLATRO.WMS.MobileApp.Xamarin.Android {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		// Ids of the resources the code uses (files under Resources/; abc_*, search_*, toolbar and the AppCompat theme
		// come from the AndroidX/Forms libraries), numbered in aapt's type order: drawable 0x7f07, id 0x7f08, layout 0x7f0a,
		// raw 0x7f0c, style 0x7f0e, xml 0x7f0f. No aapt runs here.
		
		public partial class Drawable {
			
			// resource value: 0x7F070000
			public const int EntryBorderedBackground = 2131165184;
			
			// resource value: 0x7F070001
			public const int abc_ic_search_api_material = 2131165185;
			
			// resource value: 0x7F070002
			public const int clear_input = 2131165186;
			
			// resource value: 0x7F070003
			public const int cursor_entry_control = 2131165187;
			
			// resource value: 0x7F070004
			public const int editor_default = 2131165188;
			
			// resource value: 0x7F070005
			public const int ic_alert_circle_outline = 2131165189;
			
			// resource value: 0x7F070006
			public const int ic_information_circle_outline = 2131165190;
			
			// resource value: 0x7F070007
			public const int ic_success_ok = 2131165191;
			
			// resource value: 0x7F070008
			public const int input_done = 2131165192;
			
			// resource value: 0x7F070009
			public const int underline = 2131165193;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// resource value: 0x7F080000
			public const int internalImageView = 2131230720;
			
			// resource value: 0x7F080001
			public const int internalTextView = 2131230721;
			
			// resource value: 0x7F080002
			public const int search_close_btn = 2131230722;
			
			// resource value: 0x7F080003
			public const int search_mag_icon = 2131230723;
			
			// resource value: 0x7F080004
			public const int search_src_text = 2131230724;
			
			// resource value: 0x7F080005
			public const int toast_root = 2131230725;
			
			// resource value: 0x7F080006
			public const int toolbar = 2131230726;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// resource value: 0x7F0A0000
			public const int ToastTextBroadcaster = 2131361792;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Raw {
			
			// resource value: 0x7F0C0000
			public const int NegativeSound = 2131492864;
			
			// resource value: 0x7F0C0001
			public const int NeutralSound = 2131492865;
			
			// resource value: 0x7F0C0002
			public const int NotificationSound = 2131492866;
			
			// resource value: 0x7F0C0003
			public const int PositiveSound = 2131492867;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class Style {
			
			// resource value: 0x7F0E0000
			public const int Theme_AppCompat_DayNight = 2131623936;
		}
	}
}
#pragma warning restore 1591
