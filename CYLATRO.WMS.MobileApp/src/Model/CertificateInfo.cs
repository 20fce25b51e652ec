/*
 * Carries a certificate's auth code, thumbprint, serial number and hash as plain strings, with no
 * checks here.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
	public class CertificateInfo
	{
		#region Properties

		public string FullAuthCode { get; set; }

		public string Thumbprint { get; set; }
		
		public string SerialNumber { get; set; }

		public string Hash { get; set; }

		#endregion
	}
}
