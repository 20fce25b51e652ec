// Stand-in for Mono.Android's Java.Lang, Java.Lang.Reflect and Java.Interop: plain .NET objects standing for Java objects.
using System;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
	public interface ICharSequence
	{
	}

	/// <summary>Base of every bound Java object. Handle is non-zero while the object lives and zero once it is disposed.</summary>
	public class Object : IJavaObject, IDisposable
	{
		private static long s_nextHandle;

		public Object()
		{
			Handle = (IntPtr)Interlocked.Increment(ref s_nextHandle);
		}

		public Object(IntPtr handle, JniHandleOwnership transfer) : this()
		{
		}

		public IntPtr Handle { get; private set; }

		public void Dispose()
		{
			Dispose(true);
			Handle = IntPtr.Zero;
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public class Throwable : System.Exception
	{
		public Throwable()
		{
		}

		public Throwable(string message) : base(message)
		{
		}
	}

	public class Exception : Throwable
	{
		public Exception()
		{
		}

		public Exception(string message) : base(message)
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException()
		{
		}

		public RuntimeException(string message) : base(message)
		{
		}
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException(string message) : base(message)
		{
		}
	}

	public class NoSuchFieldException : Exception
	{
		public NoSuchFieldException(string message) : base(message)
		{
		}
	}

	/// <summary>A Java class object; stands for the .NET type it was made from.</summary>
	public sealed class Class : Object
	{
		private Class(Type type)
		{
			Type = type;
		}

		public Type Type { get; }

		public static Class FromType(Type type)
		{
			return new Class(type);
		}

		/// <summary>The stand-in objects have no private Java fields: always throws, as Java does for an unknown name.</summary>
		public Reflect.Field GetDeclaredField(string name)
		{
			throw new NoSuchFieldException(name);
		}

		public override string ToString()
		{
			return "class " + Type.FullName;
		}
	}

	public static class Integer
	{
		public static string ToHexString(int i)
		{
			return ((uint)i).ToString("x");
		}
	}

	public sealed class StringBuffer : Object
	{
		private readonly System.Text.StringBuilder _builder = new System.Text.StringBuilder();

		public StringBuffer Append(string s)
		{
			_builder.Append(s);
			return this;
		}

		public override string ToString()
		{
			return _builder.ToString();
		}
	}

	public sealed class StringBuilder : Object
	{
		private readonly System.Text.StringBuilder _builder = new System.Text.StringBuilder();

		public StringBuilder Append(string s)
		{
			_builder.Append(s);
			return this;
		}

		public StringBuilder Append(char c)
		{
			_builder.Append(c);
			return this;
		}

		public override string ToString()
		{
			return _builder.ToString();
		}
	}

	/// <summary>Memory figures of the .NET process (the stand-in's "VM").</summary>
	public sealed class Runtime : Object
	{
		private static readonly Runtime s_runtime = new Runtime();

		public static Runtime GetRuntime()
		{
			return s_runtime;
		}

		public long TotalMemory()
		{
			return System.Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false));
		}

		public long FreeMemory()
		{
			return System.Math.Max(0, TotalMemory() - GC.GetTotalMemory(false));
		}

		public long MaxMemory()
		{
			return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
		}
	}
}

namespace Java.Lang.Reflect
{
	public sealed class Field : Java.Lang.Object
	{
		public bool Accessible { get; set; }

		public void Set(Java.Lang.Object obj, Java.Lang.Object value)
		{
		}
	}
}

namespace Java.Interop
{
	public static class JavaObjectExtensions
	{
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
		{
			return instance == null ? null : (TResult)instance;
		}
	}
}
