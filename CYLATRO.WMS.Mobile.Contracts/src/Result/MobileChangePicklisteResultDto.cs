/*
 * Wraps the error code of a pick list change; IsSuccessful is true only when that code equals
 * PicklisteNeuReservierenError.None.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public sealed class MobileChangePicklisteResultDto
{
	public MobileChangePicklisteResultDto(PicklisteNeuReservierenError errorCode)
		=> ErrorCode = errorCode;

	public PicklisteNeuReservierenError ErrorCode { get; }

	public bool IsSuccessful => ErrorCode == PicklisteNeuReservierenError.None;
}
