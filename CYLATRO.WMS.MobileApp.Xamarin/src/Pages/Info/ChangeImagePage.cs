/*
 * Page for editing an image with the Telerik image editor; when its toolbar item is tapped, the
 * edited image is encoded as JPEG into memory and the bytes are passed to the view model's
 * SaveChanges.
 */
using System.CodeDom.Compiler;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.Properties;
using Telerik.XamarinForms.Common;
using Telerik.XamarinForms.ImageEditor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageFormat = Telerik.XamarinForms.ImageEditor.ImageFormat;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangeImagePage : ViewModelContentPage
	{
		public ChangeImagePage ()
		{
			// Set before InitializeComponent builds the page's controls from XAML.
			TelerikLocalizationManager.Manager.ResourceManager = TelerikResources.ResourceManager;
			InitializeComponent();
		}

		private async void ToolbarItem_OnTapped(object sender, System.EventArgs e)
		{
			var vm = this.BindingContext;
			// When the binding context is not a ChangeImageViewModel, the tap does nothing.
			if (vm is ChangeImageViewModel viewModel)
			{
				using (System.IO.MemoryStream fileStream = new System.IO.MemoryStream())
				{
					// JPEG at quality 0.9; the stream is read only after saving completes.
					await ImageEditor.SaveAsync(fileStream, ImageFormat.Jpeg, 0.9);
					var input = fileStream.ToArray();
					viewModel.SaveChanges(input);
				}
			}
		}

	}
}
