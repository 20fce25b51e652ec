// Stand-in for Xamarin.Essentials' FileSystem (Android build): the app's cache folder, beside files/ in the Android stand-in's data folder.
using System.IO;
using Android.App;
using Android.Content;

namespace Xamarin.Essentials
{
	public static class FileSystem
	{
		public static string CacheDirectory
		{
			get
			{
				var filesDir = (Application.Context ?? new Context()).FilesDir.AbsolutePath;
				return Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(filesDir), "cache")).FullName;
			}
		}
	}
}
