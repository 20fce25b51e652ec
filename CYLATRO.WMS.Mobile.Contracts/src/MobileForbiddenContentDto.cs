/*
 * Pairs a description and an index with content of any type.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileForbiddenContentDto
{
	public string Description { get; set; }

	public string Index { get; set; }

	public object Content { get; set; }
}
