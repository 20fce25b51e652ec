/*
 * Gathers the session data the client receives in one object: rights, client warehouse options,
 * licences, contact details, the warehouse name and feature flags.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lizenz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileSessionInfoDto
{
	public List<BenutzerRecht> BenutzerRechte { get; set; }

	/// <summary>
	/// Typed as the client variant of the warehouse options, not as MobileWarenLagerOptionsDto.
	/// </summary>
	public MobileClientWarenLagerOptionsDto Optionen { get; set; }

	public MobileMdeLizenzDto Lizenzen { get; set; }

	public MobileBenutzerContactDetailsDto BenutzerContactDetails { get; set; }

	public string LagerName { get; set; }

	public List<MobileServerFeatureFlags> FeatureFlags { get; set; }
}
