/*
 * Carries one decimal stock value for a dimension, identified by DefinitionKey and labelled with a
 * display name.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

public class MobileAuftragSubsetStockValueDto
{
	[DataMember]
	public DefinitionKey DimensionKey { get; set; }

	[DataMember]
	public string DisplayName { get; set; }

	[DataMember]
	public decimal Value { get; set; }
}
