// Stand-in for Mono.Android's Java.IO, Java.Net, Java.Math, Java.Security and Java.Util: thin wrappers over System.IO,
// System.Security.Cryptography and System.Globalization.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Java.IO
{
	public class IOException : Java.Lang.Exception
	{
		public IOException()
		{
		}

		public IOException(string message) : base(message)
		{
		}
	}

	public class InterruptedIOException : IOException
	{
		public InterruptedIOException(string message) : base(message)
		{
		}
	}

	/// <summary>A path on the host's file system.</summary>
	public class File : Java.Lang.Object
	{
		public File(string path)
		{
			Path = path;
		}

		public File(string parent, string child)
		{
			// Path.Combine drops parent when child is rooted, so ("/a", "/b") gives "/b". Java's
			// File joins them as "/a/b".
			Path = string.IsNullOrEmpty(child) ? parent : System.IO.Path.Combine(parent ?? string.Empty, child);
		}

		public File(File parent, string child) : this(parent?.Path, child)
		{
		}

		public string Path { get; }

		/// <summary>
		/// GetFullPath also collapses "." and ".." segments, which Java's getAbsolutePath keeps.
		/// </summary>
		public string AbsolutePath => System.IO.Path.GetFullPath(Path);

		public override string ToString()
		{
			return Path;
		}
	}

	/// <summary>Character reader over a .NET TextReader.</summary>
	public abstract class Reader : Java.Lang.Object
	{
		protected Reader(TextReader textReader)
		{
			TextReader = textReader;
		}

		internal TextReader TextReader { get; }

		public virtual bool Ready()
		{
			return TextReader.Peek() >= 0;
		}

		public virtual Task<int> ReadAsync(char[] buffer)
		{
			return TextReader.ReadAsync(buffer, 0, buffer.Length);
		}

		public virtual void Close()
		{
			TextReader.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				TextReader.Dispose();
			}
		}
	}

	public class InputStreamReader : Reader
	{
		public InputStreamReader(Stream stream) : base(new StreamReader(stream ?? throw new ArgumentNullException(nameof(stream))))
		{
		}
	}

	public class FileReader : Reader
	{
		public FileReader(File file) : base(OpenFile(file))
		{
		}

		private static TextReader OpenFile(File file)
		{
			try
			{
				return new StreamReader(new FileStream(file.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
			}
			catch (System.IO.IOException ex)
			{
				throw new FileNotFoundException(file.Path + ": " + ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new FileNotFoundException(file.Path + ": " + ex.Message);
			}
		}
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message) : base(message)
		{
		}
	}

	public class BufferedReader : Reader
	{
		public BufferedReader(Reader reader) : base(reader.TextReader)
		{
		}

		public string ReadLine()
		{
			return TextReader.ReadLine();
		}

		public Task<string> ReadLineAsync()
		{
			return TextReader.ReadLineAsync();
		}
	}
}

namespace Java.Net
{
	public class SocketException : Java.IO.IOException
	{
		public SocketException(string message) : base(message)
		{
		}
	}

	public class ConnectException : SocketException
	{
		public ConnectException(string message) : base(message)
		{
		}
	}

	public class SocketTimeoutException : Java.IO.InterruptedIOException
	{
		public SocketTimeoutException(string message) : base(message)
		{
		}
	}
}

namespace Java.Math
{
	public class BigInteger : Java.Lang.Object
	{
		private readonly System.Numerics.BigInteger _value;

		public BigInteger(System.Numerics.BigInteger value)
		{
			_value = value;
		}

		/// <summary>Two's-complement, big-endian, as Java gives it.</summary>
		public byte[] ToByteArray()
		{
			return _value.ToByteArray(isUnsigned: false, isBigEndian: true);
		}

		public override string ToString()
		{
			return _value.ToString();
		}
	}
}

namespace Java.Security
{
	public class GeneralSecurityException : Java.Lang.Exception
	{
		public GeneralSecurityException(string message) : base(message)
		{
		}
	}

	public class NoSuchAlgorithmException : GeneralSecurityException
	{
		public NoSuchAlgorithmException(string message) : base(message)
		{
		}
	}

	public class SecureRandom : Java.Lang.Object
	{
	}

	/// <summary>Message digest over System.Security.Cryptography.</summary>
	public sealed class MessageDigest : Java.Lang.Object
	{
		private readonly string _algorithm;

		private MessageDigest(string algorithm)
		{
			_algorithm = algorithm;
		}

		public static MessageDigest GetInstance(string algorithm)
		{
			// Only SHA-1, SHA-256 and MD5 are known, each SHA name with or without its dash. Other
			// names Java supports, such as SHA-512, throw NoSuchAlgorithmException here.
			switch (algorithm?.ToUpperInvariant())
			{
				case "SHA-1":
				case "SHA1":
				case "SHA-256":
				case "SHA256":
				case "MD5":
					return new MessageDigest(algorithm.ToUpperInvariant());
				default:
					throw new NoSuchAlgorithmException(algorithm);
			}
		}

		public byte[] Digest(byte[] input)
		{
			switch (_algorithm)
			{
				case "SHA-1":
				case "SHA1":
					return System.Security.Cryptography.SHA1.HashData(input);
				case "SHA-256":
				case "SHA256":
					return System.Security.Cryptography.SHA256.HashData(input);
				default:
					return System.Security.Cryptography.MD5.HashData(input);
			}
		}
	}
}

namespace Java.Security.Cert
{
	public class CertificateException : Java.Security.GeneralSecurityException
	{
		public CertificateException(string message) : base(message)
		{
		}
	}

	public abstract class Certificate : Java.Lang.Object
	{
		public abstract byte[] GetEncoded();
	}

	/// <summary>An X.509 certificate, read from a .NET one.</summary>
	public class X509Certificate : Certificate
	{
		private readonly System.Security.Cryptography.X509Certificates.X509Certificate2 _certificate;

		public X509Certificate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
		{
			_certificate = certificate;
		}

		public Java.Math.BigInteger SerialNumber => new Java.Math.BigInteger(new System.Numerics.BigInteger(_certificate.GetSerialNumber()));

		public override byte[] GetEncoded()
		{
			return _certificate.RawData;
		}
	}
}

namespace Java.Util
{
	public sealed class UUID : Java.Lang.Object
	{
		private readonly Guid _value;

		private UUID(Guid value)
		{
			_value = value;
		}

		public static UUID FromString(string name)
		{
			return new UUID(Guid.Parse(name));
		}

		public override string ToString()
		{
			return _value.ToString("D");
		}
	}

	/// <summary>Java locale over a .NET culture name; Default starts as the current culture.</summary>
	public sealed class Locale : Java.Lang.Object
	{
		private static Locale s_default;

		public Locale(string language) : this(language, string.Empty)
		{
		}

		public Locale(string language, string country)
		{
			Language = (language ?? string.Empty).ToLowerInvariant();
			Country = (country ?? string.Empty).ToUpperInvariant();
		}

		public static Locale Default
		{
			get
			{
				if (s_default == null)
				{
					var culture = CultureInfo.CurrentCulture;
					var country = string.Empty;
					try
					{
						country = culture.IsNeutralCulture || culture.Equals(CultureInfo.InvariantCulture) ? string.Empty : new RegionInfo(culture.Name).TwoLetterISORegionName;
					}
					catch (ArgumentException)
					{
					}

					var language = culture.Equals(CultureInfo.InvariantCulture) ? "en" : culture.TwoLetterISOLanguageName;
					s_default = new Locale(language, country);
				}

				return s_default;
			}
			set => s_default = value;
		}

		public string Language { get; }

		public string Country { get; }

		public string ISO3Language
		{
			get
			{
				try
				{
					// A language with no culture gives Language itself. Java throws
					// MissingResourceException when no three-letter code exists.
					return CultureInfo.GetCultureInfo(Language).ThreeLetterISOLanguageName;
				}
				catch (CultureNotFoundException)
				{
					return Language;
				}
			}
		}

		/// <summary>"de_DE", "de" or "_DE", as Java writes it.</summary>
		public override string ToString()
		{
			return string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
		}
	}
}

namespace Java.Util.Functions
{
	public interface IConsumer : Android.Runtime.IJavaObject
	{
	}
}

namespace Java.Util.Concurrent
{
	public interface IExecutor : Android.Runtime.IJavaObject
	{
	}
}
