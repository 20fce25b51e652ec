// Stand-in for Xamarin.Essentials' Launcher, OpenFileRequest and ReadOnlyFile (Android build) on a device where no other app is installed.
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Essentials
{
	public static class Launcher
	{
		/// <summary>No app handles the uri.</summary>
		public static Task<bool> CanOpenAsync(string uri)
		{
			return Task.FromResult(false);
		}

		/// <summary>No activity takes the view intent, so Android refuses to start it.</summary>
		public static Task OpenAsync(string uri)
		{
			return Task.FromException(new ActivityNotFoundException($"No Activity found to handle Intent {{ act={Intent.ActionView} dat={uri} }}"));
		}

		/// <summary>The file goes to Android's chooser, which opens and needs no handler to be there.</summary>
		public static Task OpenAsync(OpenFileRequest request)
		{
			return Task.CompletedTask;
		}
	}

	public class OpenFileRequest
	{
		public OpenFileRequest()
		{
		}

		public ReadOnlyFile File { get; set; }
	}

	public abstract class FileBase
	{
		internal FileBase(string fullPath)
		{
			FullPath = fullPath;
		}

		public string FullPath { get; }
	}

	public class ReadOnlyFile : FileBase
	{
		public ReadOnlyFile(string fullPath) : base(fullPath)
		{
		}
	}
}
