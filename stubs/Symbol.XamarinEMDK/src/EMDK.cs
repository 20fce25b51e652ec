// Stand-in for Symbol.XamarinEMDK (Zebra EMDK): the host is no Zebra device. GetEMDKManager answers with a failure and
// never opens a manager, as EMDK does on other devices; the barcode types exist for callers that hold them.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Symbol.XamarinEMDK
{
	public sealed class EMDKResults : Java.Lang.Object
	{
		internal EMDKResults(STATUS_CODE statusCode)
		{
			StatusCode = statusCode;
		}

		public STATUS_CODE StatusCode { get; }

		public sealed class STATUS_CODE : Java.Lang.Object
		{
			private STATUS_CODE()
			{
			}

			public static STATUS_CODE Success { get; } = new STATUS_CODE();

			public static STATUS_CODE Failure { get; } = new STATUS_CODE();
		}
	}

	public sealed class EMDKManager : Java.Lang.Object
	{
		private EMDKManager()
		{
		}

		public static EMDKResults GetEMDKManager(Context context, IEMDKListener listener)
		{
			return new EMDKResults(EMDKResults.STATUS_CODE.Failure);
		}

		/// <summary>
		/// This always gives null, whereas EMDK returns the manager of the feature, such as a
		/// BarcodeManager.
		/// </summary>
		public Java.Lang.Object GetInstance(FEATURE_TYPE featureType)
		{
			return null;
		}

		public void Release(FEATURE_TYPE featureType)
		{
		}

		public void Release()
		{
		}

		public interface IEMDKListener : Android.Runtime.IJavaObject
		{
			void OnOpened(EMDKManager emdkManager);

			void OnClosed();
		}

		public sealed class FEATURE_TYPE : Java.Lang.Object
		{
			private FEATURE_TYPE()
			{
			}

			public static FEATURE_TYPE Barcode { get; } = new FEATURE_TYPE();
		}
	}
}

namespace Symbol.XamarinEMDK.Barcode
{
	public sealed class BarcodeManager : Java.Lang.Object
	{
		private BarcodeManager()
		{
		}

		/// <summary>
		/// This always gives null, whereas the real manager returns the scanner for the identifier.
		/// </summary>
		public Scanner GetDevice(DeviceIdentifier deviceIdentifier)
		{
			return null;
		}

		public sealed class DeviceIdentifier : Java.Lang.Object
		{
			private DeviceIdentifier()
			{
			}

			public static DeviceIdentifier InternalImager1 { get; } = new DeviceIdentifier();
		}
	}

	public sealed class Scanner : Java.Lang.Object
	{
		private Scanner()
		{
		}

		public event EventHandler<DataEventArgs> Data;

		public event EventHandler<StatusEventArgs> Status;

		public bool IsEnabled { get; private set; }

		public bool IsReadPending { get; private set; }

		public void Enable()
		{
			IsEnabled = true;
		}

		public void Disable()
		{
			IsEnabled = false;
		}

		/// <summary>
		/// This only marks a read as pending: no scan runs, and neither Data nor Status is raised
		/// here, whereas EMDK raises them as the scanner reads.
		/// </summary>
		public void Read()
		{
			IsReadPending = true;
		}

		public void CancelRead()
		{
			IsReadPending = false;
		}

		public void Release()
		{
		}

		public class DataEventArgs : EventArgs
		{
			public DataEventArgs(ScanDataCollection p0)
			{
				P0 = p0;
			}

			public ScanDataCollection P0 { get; }
		}

		public class StatusEventArgs : EventArgs
		{
			public StatusEventArgs(StatusData p0)
			{
				P0 = p0;
			}

			public StatusData P0 { get; }
		}
	}

	public sealed class StatusData : Java.Lang.Object
	{
		public StatusData(ScannerStates state)
		{
			State = state;
		}

		public ScannerStates State { get; }

		public sealed class ScannerStates : Java.Lang.Object
		{
			private ScannerStates()
			{
			}

			public static ScannerStates Idle { get; } = new ScannerStates();

			public static ScannerStates Waiting { get; } = new ScannerStates();

			public static ScannerStates Scanning { get; } = new ScannerStates();
		}
	}

	public sealed class ScanDataCollection : Java.Lang.Object
	{
		private readonly IList<ScanData> _scanData;

		public ScanDataCollection(IList<ScanData> scanData)
		{
			_scanData = scanData;
		}

		public IList<ScanData> GetScanData()
		{
			return _scanData;
		}

		public sealed class ScanData : Java.Lang.Object
		{
			public ScanData(string data)
			{
				Data = data;
			}

			public string Data { get; }
		}
	}
}
