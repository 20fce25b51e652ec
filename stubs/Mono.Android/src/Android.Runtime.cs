// Stand-in for Mono.Android's Android.Runtime: JNI handle types and the attributes and helpers generated code uses.
using System;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	/// <summary>Resource ids are the constants of the Resource classes; nothing to update.</summary>
	public static class ResourceIdManager
	{
		public static void UpdateIdValues()
		{
		}
	}

	/// <summary>No Java VM: field ids are zero and writes do nothing.</summary>
	public static class JNIEnv
	{
		public static IntPtr FindClass(Type type)
		{
			return IntPtr.Zero;
		}

		public static IntPtr GetFieldID(IntPtr jclass, string name, string signature)
		{
			return IntPtr.Zero;
		}

		public static void SetField(IntPtr jobject, IntPtr jfieldID, int val)
		{
		}
	}
}
