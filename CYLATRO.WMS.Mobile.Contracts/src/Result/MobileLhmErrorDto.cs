/*
 * Specialises MobileErrorDto for LhmKey, adding only a constructor that passes key and list index
 * through.
 */
using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileLhmErrorDto : MobileErrorDto<LhmKey>
{
	public MobileLhmErrorDto(LhmKey key, int listIndex)
		: base(key, listIndex)
	{
	}
}
