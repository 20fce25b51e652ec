/*
 * Reports a failure with a numeric error code.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public sealed class PutInBoxException : Exception
{
	/// <summary>
	/// Calls the parameterless base constructor, so Message is the default exception text.
	/// </summary>
	public PutInBoxException(int errorCode)
	{
		ErrorCode = errorCode;
	}

	/// <summary>
	/// The private setter means only the constructor assigns the code.
	/// </summary>
	public int ErrorCode { get; private set; }
}
