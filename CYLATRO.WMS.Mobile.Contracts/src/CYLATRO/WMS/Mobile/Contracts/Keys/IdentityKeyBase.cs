using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

[DataContract]
[Serializable]
public abstract class IdentityKeyBase<T> : IIdentityKey<T>, IEquatable<T>
{
	/// <summary>
	/// Derived keys must define equality and hashing together, because the operators below rely on
	/// Equals.
	/// </summary>
	public abstract override bool Equals(object obj);

	public abstract override int GetHashCode();
	public abstract bool Equals(T other);

	public abstract bool IsNew();

	public static bool IsNullOrNew(IIdentityKey<T> src)
	{
		return src == null || src.IsNew();
	}

	/// <summary>
	/// Null is handled on both sides: two nulls are equal, and a null left side never calls Equals.
	/// </summary>
	public static bool operator ==(IdentityKeyBase<T> a, IdentityKeyBase<T> b)
	{
		//If both are null, or both are same instance, return true.
		if (ReferenceEquals(a, b))
		{
			return true;
		}

		//Handle null case on lhs.
		return a is not null && a.Equals(b);
	}

	public static bool operator !=(IdentityKeyBase<T> a, IdentityKeyBase<T> b)
	{
		return !(a == b);
	}
}
