// Stand-in for Xamarin.Essentials' Permissions (Android build) on a device where the user allowed every permission the app asks for.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
	/// <summary>
	/// Essentials also defines Unknown, Disabled and Restricted; only Denied and Granted exist
	/// here.
	/// </summary>
	public enum PermissionStatus
	{
		Denied = 1,
		Granted = 3,
	}

	public static class Permissions
	{
		public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
			where TPermission : BasePermission, new()
		{
			return new TPermission().CheckStatusAsync();
		}

		public static Task<PermissionStatus> RequestAsync<TPermission>()
			where TPermission : BasePermission, new()
		{
			return new TPermission().RequestAsync();
		}

		public static bool ShouldShowRationale<TPermission>()
			where TPermission : BasePermission, new()
		{
			return new TPermission().ShouldShowRationale();
		}

		public abstract class BasePermission
		{
			public BasePermission()
			{
			}

			public abstract Task<PermissionStatus> CheckStatusAsync();

			public abstract Task<PermissionStatus> RequestAsync();

			public abstract void EnsureDeclared();

			public abstract bool ShouldShowRationale();
		}

		/// <summary>The user allowed it: granted without asking, and no rationale to show.</summary>
		public class BasePlatformPermission : BasePermission
		{
			public BasePlatformPermission()
			{
			}

			public override Task<PermissionStatus> CheckStatusAsync()
			{
				return Task.FromResult(PermissionStatus.Granted);
			}

			public override Task<PermissionStatus> RequestAsync()
			{
				return Task.FromResult(PermissionStatus.Granted);
			}

			/// <summary>
			/// Checks nothing, while Essentials throws a PermissionException when the manifest
			/// lacks the permission.
			/// </summary>
			public override void EnsureDeclared()
			{
			}

			public override bool ShouldShowRationale()
			{
				return false;
			}
		}

		public class Camera : BasePlatformPermission
		{
		}

		public class StorageWrite : BasePlatformPermission
		{
		}
	}
}
