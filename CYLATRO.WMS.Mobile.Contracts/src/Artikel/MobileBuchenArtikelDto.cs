/*
 * Holds an article key and name, a storage place key and name, and a decimal quantity Menge as one
 * serializable record.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

public class MobileBuchenArtikelDto
{
	[DataMember]
	public ArtikelKey ArtikelKey { get; set; }

	[DataMember]
	public string ArtikelName { get; set; }

	[DataMember]
	public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

	[DataMember]
	public string WarenLagerPlatzName { get; set; }

	[DataMember]
	public decimal Menge { get; set; }
}
