using System;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Kennzeichnet eindeutig einzelne Elemente
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IIdentityKey<T>: IEquatable<T>
{
	#region methods

	/// <summary>
	/// Gibt an ob der ID eine neue Entität ist
	/// </summary>
	/// <returns></returns>
	bool IsNew();

	#endregion
}
