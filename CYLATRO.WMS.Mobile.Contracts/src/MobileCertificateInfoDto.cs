/*
 * Holds certificate details as four separate strings, with no checks on their format.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileCertificateInfoDto
{
	public string FullAuthCode { get; set; }

	public string Thumbprint { get; set; }

	public string SerialNumber { get; set; }

	public string Hash { get; set; }
}
