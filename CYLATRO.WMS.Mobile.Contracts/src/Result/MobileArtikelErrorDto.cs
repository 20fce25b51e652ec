/*
 * Specialises MobileErrorDto for article keys, so errors in booking lists can name the article
 * that failed by its position.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileArtikelErrorDto : MobileErrorDto<ArtikelKey>
{
	public MobileArtikelErrorDto(ArtikelKey artikelKey, int listIndex)
		: base(artikelKey, listIndex)
	{
	}

    /// <summary>
    /// A read-only alias of Key; it always returns the same value and cannot be set separately.
    /// </summary>
    [DataMember]
    public ArtikelKey ArtikelKey => Key;
}
