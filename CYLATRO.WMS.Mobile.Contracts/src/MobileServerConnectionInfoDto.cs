/*
 * Holds a server name, a URL and an auth code as plain strings.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileServerConnectionInfoDto
{
	public string Name { get; set; }

	public string Url { get; set; }

	public string AuthCode { get; set; }
}
