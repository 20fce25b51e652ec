/*
 * Static checks that each test one precondition and throw an exception naming the argument; when
 * the check passes they do nothing.
 */
namespace CYLATRO.MobileApp.Shared.Core.Properties;

/// <summary>
/// Argument checks that throw the matching ArgumentException.
/// </summary>
public static class CodeGuard
{
	public static void ArgumentNotNull(object argument, string argumentName)
	{
		if (argument == null)
		{
			throw new ArgumentNullException(argumentName);
		}
	}

	public static void ArgumentNotNullOrEmpty(string argument, string argumentName)
	{
		if (string.IsNullOrEmpty(argument))
		{
			throw new ArgumentException("Value must not be null or empty.", argumentName);
		}
	}

	/// <summary>
	/// Zero counts as not positive, so 0 and every negative value throw.
	/// </summary>
	public static void ArgumentPositive(int argument, string argumentName)
	{
		if (argument <= 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argument, "Value must be positive.");
		}
	}
}
