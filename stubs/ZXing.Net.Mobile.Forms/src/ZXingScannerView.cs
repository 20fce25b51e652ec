// Stand-in for ZXing.Net.Mobile's ZXingScannerView: a view with the scanner's switches; there is no camera, so it never scans by itself.
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
	public class ZXingScannerView : View
	{
		public delegate void ScanResultDelegate(Result result);

		public static readonly BindableProperty IsScanningProperty =
			BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false, BindingMode.TwoWay);

		public static readonly BindableProperty IsAnalyzingProperty =
			BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true, BindingMode.TwoWay);

		public static readonly BindableProperty IsTorchOnProperty =
			BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);

		/// <summary>Raised for each code read; with no camera, only a host that plays the camera raises it.</summary>
		public event ScanResultDelegate OnScanResult;

		public bool IsScanning
		{
			get => (bool)GetValue(IsScanningProperty);
			set => SetValue(IsScanningProperty, value);
		}

		public bool IsAnalyzing
		{
			get => (bool)GetValue(IsAnalyzingProperty);
			set => SetValue(IsAnalyzingProperty, value);
		}

		public bool IsTorchOn
		{
			get => (bool)GetValue(IsTorchOnProperty);
			set => SetValue(IsTorchOnProperty, value);
		}

		/// <summary>Hands a code read by the camera to the view, as the platform's renderer does.</summary>
		public void RaiseScanResult(Result result)
		{
			OnScanResult?.Invoke(result);
		}
	}
}
