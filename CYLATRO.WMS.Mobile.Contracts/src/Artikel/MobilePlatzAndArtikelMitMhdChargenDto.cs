/*
 * Pairs one MobileWarenLagerPlatzDto with a list of MobileArtikelAufWarenLagerPlatzItem entries,
 * both marked as data members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

public class MobilePlatzAndArtikelMitMhdChargenDto
{
	[DataMember]
	public List<MobileArtikelAufWarenLagerPlatzItem> Artikel { get; set; }

	[DataMember]
	public MobileWarenLagerPlatzDto WarenLagerPlatz { get; set; }
}
