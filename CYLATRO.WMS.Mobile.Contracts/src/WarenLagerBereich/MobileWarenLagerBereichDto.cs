/*
 * Identifies a warehouse area by its key and short code.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerBereich;

public class MobileWarenLagerBereichDto
{
	[DataMember]
	public WarenLagerBereichKey LagerBereichKey { get; set; }

	[DataMember]
	public string Kuerzel { get; set; }
}
