/*
 * Reports a pick list reservation through one of two constructors: one stores a created pick list
 * key, the other an error code. Whichever member its constructor does not set stays at its
 * default, and both have private setters, so an instance cannot change afterwards.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobilePicklisteReservierenErrorDto
{
	public MobilePicklisteReservierenErrorDto(PicklisteKey picklisteKey)
		=> PicklisteKey = picklisteKey;

	public MobilePicklisteReservierenErrorDto(CreatePicklisteError errorCode)
		=> ErrorCode = errorCode;

	public PicklisteKey PicklisteKey { get; private set; }

	public CreatePicklisteError ErrorCode { get; private set; }
}
