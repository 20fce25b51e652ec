/*
 * Generic error record for one entry of a submitted list: the constructor fixes the entry's key
 * and the index the caller passes in, and the resource name and text are set afterwards.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileErrorDto<TKey>
{
	public MobileErrorDto(TKey key, int listIndex)
	{
		Key = key;
		ListIndex = listIndex;
	}

    [DataMember]
    public TKey Key { get; set; }

    [DataMember]
    public int ListIndex { get; set; }

    /// <summary>
    /// Not set by the constructor, so it stays null until the code that creates the error fills it.
    /// </summary>
    [DataMember]
    public string ErrorRessource { get; set; }

    [DataMember]
    public string ErrorText { get; set; }
}
