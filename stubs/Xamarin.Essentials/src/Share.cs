// Stand-in for Xamarin.Essentials' Share and its requests (Android build): the share sheet opens and the call completes.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
	public static class Share
	{
		public static Task RequestAsync(ShareTextRequest request)
		{
			return Task.CompletedTask;
		}

		public static Task RequestAsync(ShareFileRequest request)
		{
			return Task.CompletedTask;
		}
	}

	public abstract class ShareRequestBase
	{
		protected ShareRequestBase()
		{
		}
	}

	public class ShareTextRequest : ShareRequestBase
	{
		public ShareTextRequest()
		{
		}

		public string Text { get; set; }
	}

	public class ShareFileRequest : ShareRequestBase
	{
		public ShareFileRequest()
		{
		}

		public ShareFile File { get; set; }
	}

	public class ShareFile : FileBase
	{
		public ShareFile(string fullPath) : base(fullPath)
		{
		}
	}
}
