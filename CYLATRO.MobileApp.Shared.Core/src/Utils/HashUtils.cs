using System;
using System.Security.Cryptography;
using System.Text;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
	/// <summary>
	/// String hashing and Base64 helpers, all working on UTF-8 bytes.
	/// </summary>
	public static class HashUtils
	{
		/// <summary>Builds an md5 hash from a string.</summary>
		/// <param name="input">The input string.</param>
		/// <returns>An md5 hash corresponding to this string.</returns>
		/// <remarks>
		/// 	<para>Accepts an input string and returns an MD5 hash from that string.</para>
		/// </remarks>
		public static string BuildMd5Hash(string input)
		{
			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			var sBuilder = new StringBuilder();

			// Create a new MD5 instance.
			using (var md5 = MD5.Create())
			{
				// Convert the input string to a byte array and compute the hash.
				foreach (var item in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
				{
					// Loop through each byte of the hashed data 
					// and format each one as a hexadecimal string.
					sBuilder.Append(item.ToString("x2"));
				}
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

		/// <summary>Verifies an md5 hash against an input string.</summary>
		/// <param name="input">The input string.</param>
		/// <param name="hash">The md5 hash to test.</param>
		/// <returns>The success of the hash test.</returns>
		/// <remarks>
		/// 	<para>Accepts an input string and an MD5 hash and checks whether they match.</para>
		/// </remarks>
		public static bool VerifyMd5Hash(string input, string hash)
		{
			// Hash the input.
			var hashOfInput = BuildMd5Hash(input);

			// Create a StringComparer an comare the hashes.
			var comparer = StringComparer.OrdinalIgnoreCase;

			// The built hash is always 32 lowercase hex characters; ignoring case lets uppercase
			// hashes match too, and a null hash never matches.
			return comparer.Compare(hashOfInput, hash) == 0;
		}

		public static string EncodeBase64(string input)
		{
			// Null passes through as null; every 3 input bytes become 4 Base64 characters.
			return input == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(input));
		}

		public static string DecodeBase64(string input)
		{
			// Text that is not valid Base64 throws FormatException; the decoded bytes are read as
			// UTF-8.
			return input == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(input));
		}
	}
}
