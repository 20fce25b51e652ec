/*
 * Offers null-tolerant string helpers: escaping non-ASCII characters, collapsing spaces and
 * upper-casing the first character.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
	public static class StringExtensions
	{
		public static string EncodeNonAsciiCharacters(this string input)
		{
			if (input == null)
			{
				return null;
			}

			try
			{
				var stringBuilder = new StringBuilder();
				foreach (var ch in input)
				{
					if (ch > 127)
					{
						stringBuilder.Append(@"\u" + ((int)ch).ToString("x4"));
					}
					else
					{
						stringBuilder.Append(ch);
					}
				}

				return stringBuilder.ToString();
			}
			catch (Exception)
			{
				return input;
			}
		}

		public static string TrimSpaces(this string input)
		{
			// Ends are trimmed of all whitespace, but only runs of spaces collapse, so "a   b"
			// becomes "a b" and tabs stay.
			return input != null ? Regex.Replace(input.Trim(), " +", " ") : null;
		}

		[CanBeNull]
		public static string Capitalize([CanBeNull] this string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return input;
			}

			// char.ToUpper uses the current culture.
			var first = char.ToUpper(input[0]);
			if (input.Length == 1)
			{
				return first.ToString();
			}

			return $"{first}{input.Substring(1)}";
		}
	}
}
