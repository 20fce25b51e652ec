using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CYLATRO.WMS.Domain.EAN128
{
    /// <summary>
    /// Reads the GS1 application identifiers (AI) of a GS1-128 (EAN-128) code. The code may come
    /// with the AIs in brackets, "(01)04012345678901(10)ABC", or as scanned: AIs without brackets,
    /// variable-length values ended by the group separator (ASCII 29), optionally led by a
    /// symbology identifier such as "]C1".
    /// </summary>
    public static class Ean128Parser
    {
        private const char GroupSeparator = (char)29;

        private static readonly string[] SymbologyIdentifiers = { "]C1", "]e0", "]d2", "]Q3", "]J1" };

        /// <summary>
        /// Parses the code. Input that is not a complete, valid GS1 code gives an empty container,
        /// so callers can fall back to using the input as typed.
        /// </summary>
        /// <param name="code">Scanned or typed text</param>
        /// <param name="allowUnmarkedInput">
        /// If true, a plain string of AIs (no brackets, no group separator, no symbology
        /// identifier) is parsed as well; if false, only input marked as GS1 is parsed, so a typed
        /// number is never taken for a GS1 code.
        /// </param>
        public static Ean128ValueContainer Parse(string code, bool allowUnmarkedInput = true)
        {
            var result = new Ean128ValueContainer();
            if (string.IsNullOrWhiteSpace(code))
            {
                return result;
            }

            var text = code.Trim();
            var marked = false;
            var symbologyIdentifier = SymbologyIdentifiers.FirstOrDefault(s => text.StartsWith(s, StringComparison.Ordinal));
            if (symbologyIdentifier != null)
            {
                text = text.Substring(symbologyIdentifier.Length);
                marked = true;
            }

            // A leading FNC1 sent as group separator is no part of the data.
            text = text.TrimStart(GroupSeparator);

            Dictionary<string, string> values;
            if (text.StartsWith("(", StringComparison.Ordinal))
            {
                values = ParseBracketed(text);
            }
            else
            {
                if (!marked && !allowUnmarkedInput && text.IndexOf(GroupSeparator) < 0)
                {
                    return result;
                }

                values = ParseUnbracketed(text);
            }

            if (values == null || !IsValid(values))
            {
                return result;
            }

            result.GTIN = GetValue(values, "01") ?? GetValue(values, "02");
            result.Charge = GetValue(values, "10");
            result.Seriennummer = GetValue(values, "21");
            result.Mhd = ParseDate(GetValue(values, "17")) ?? ParseDate(GetValue(values, "15")) ?? DateTime.MinValue;

            var anzahl = GetValue(values, "30") ?? GetValue(values, "37");
            if (anzahl != null && int.TryParse(anzahl, NumberStyles.None, CultureInfo.InvariantCulture, out var anzahlValue))
            {
                result.Anzahl = anzahlValue;
            }

            return result;
        }

        private static string GetValue(Dictionary<string, string> values, string ai)
        {
            return values.TryGetValue(ai, out var value) ? value : null;
        }

        /// <summary>
        /// "(AI)value(AI)value..."; a value ends at the next bracket or group separator.
        /// </summary>
        private static Dictionary<string, string> ParseBracketed(string text)
        {
            var values = new Dictionary<string, string>();
            var position = 0;
            while (position < text.Length)
            {
                if (text[position] == GroupSeparator)
                {
                    position++;
                    continue;
                }

                if (text[position] != '(')
                {
                    return null;
                }

                var close = text.IndexOf(')', position);
                if (close < 0)
                {
                    return null;
                }

                var ai = text.Substring(position + 1, close - position - 1);
                if (ai.Length < 2 || ai.Length > 4 || !ai.All(char.IsDigit) || GetAiLength(ai) != ai.Length)
                {
                    return null;
                }

                var end = text.IndexOfAny(new[] { '(', GroupSeparator }, close + 1);
                if (end < 0)
                {
                    end = text.Length;
                }

                var value = text.Substring(close + 1, end - close - 1);
                var fixedLength = GetFixedDataLength(ai);
                if (value.Length == 0 || (fixedLength > 0 && value.Length != fixedLength) || values.ContainsKey(ai))
                {
                    return null;
                }

                values.Add(ai, value);
                position = end;
            }

            return values;
        }

        /// <summary>
        /// AIs follow each other without brackets: a value of predefined length ends after that
        /// length, any other value at the next group separator or at the end of the code.
        /// </summary>
        private static Dictionary<string, string> ParseUnbracketed(string text)
        {
            var values = new Dictionary<string, string>();
            var position = 0;
            while (position < text.Length)
            {
                if (text[position] == GroupSeparator)
                {
                    position++;
                    continue;
                }

                if (text.Length - position < 2)
                {
                    return null;
                }

                var aiLength = GetAiLength(text.Substring(position, 2));
                if (aiLength == 0 || text.Length - position < aiLength)
                {
                    return null;
                }

                var ai = text.Substring(position, aiLength);
                if (!ai.All(char.IsDigit))
                {
                    return null;
                }

                position += aiLength;
                var fixedLength = GetFixedDataLength(ai);
                string value;
                if (fixedLength > 0)
                {
                    if (text.Length - position < fixedLength)
                    {
                        return null;
                    }

                    value = text.Substring(position, fixedLength);
                    position += fixedLength;
                }
                else
                {
                    var end = text.IndexOf(GroupSeparator, position);
                    if (end < 0)
                    {
                        end = text.Length;
                    }

                    value = text.Substring(position, end - position);
                    position = end;
                }

                if (value.Length == 0 || values.ContainsKey(ai))
                {
                    return null;
                }

                values.Add(ai, value);
            }

            return values;
        }

        /// <summary>
        /// The values the callers read must be well-formed: GTINs of 14 digits with a correct
        /// check digit, dates of six digits, counts of digits only.
        /// </summary>
        private static bool IsValid(Dictionary<string, string> values)
        {
            if (values.Count == 0)
            {
                return false;
            }

            foreach (var ai in new[] { "01", "02" })
            {
                if (values.TryGetValue(ai, out var gtin) && !IsValidGtin(gtin))
                {
                    return false;
                }
            }

            foreach (var ai in new[] { "15", "17" })
            {
                if (values.TryGetValue(ai, out var date) && ParseDate(date) == null)
                {
                    return false;
                }
            }

            foreach (var ai in new[] { "30", "37" })
            {
                if (values.TryGetValue(ai, out var count) && (count.Length > 8 || !count.All(char.IsDigit)))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsValidGtin(string gtin)
        {
            if (gtin.Length != 14 || !gtin.All(char.IsDigit))
            {
                return false;
            }

            // GS1 check digit: weights 3 and 1 alternating from the right, the check digit itself
            // excluded.
            var sum = 0;
            for (var i = 0; i < 13; i++)
            {
                var digit = gtin[12 - i] - '0';
                sum += i % 2 == 0 ? digit * 3 : digit;
            }

            return (10 - sum % 10) % 10 == gtin[13] - '0';
        }

        /// <summary>
        /// YYMMDD; day 00 stands for the last day of the month. The century is chosen as GS1
        /// prescribes: a year more than 50 years ahead lies in the past century, one more than 49
        /// years back in the next.
        /// </summary>
        private static DateTime? ParseDate(string value)
        {
            if (value == null || value.Length != 6 || !value.All(char.IsDigit))
            {
                return null;
            }

            var yy = int.Parse(value.Substring(0, 2), CultureInfo.InvariantCulture);
            var month = int.Parse(value.Substring(2, 2), CultureInfo.InvariantCulture);
            var day = int.Parse(value.Substring(4, 2), CultureInfo.InvariantCulture);
            if (month < 1 || month > 12)
            {
                return null;
            }

            var currentYear = DateTime.Today.Year;
            var year = currentYear / 100 * 100 + yy;
            var difference = yy - currentYear % 100;
            if (difference >= 51)
            {
                year -= 100;
            }
            else if (difference <= -50)
            {
                year += 100;
            }

            var daysInMonth = DateTime.DaysInMonth(year, month);
            if (day == 0)
            {
                day = daysInMonth;
            }

            if (day > daysInMonth)
            {
                return null;
            }

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Length of the AI that begins with the given two digits; 0 if no AI begins with them.
        /// </summary>
        private static int GetAiLength(string firstTwoDigits)
        {
            switch (firstTwoDigits.Substring(0, 2))
            {
                case "00": case "01": case "02": case "03": case "04":
                case "10": case "11": case "12": case "13": case "15": case "16": case "17":
                case "20": case "21": case "22": case "30": case "37":
                case "90": case "91": case "92": case "93": case "94": case "95": case "96": case "97": case "98": case "99":
                    return 2;
                case "23": case "24": case "25": case "40": case "41": case "42": case "43": case "71":
                    return 3;
                case "31": case "32": case "33": case "34": case "35": case "36": case "39":
                case "70": case "80": case "81": case "82":
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Data length of the AIs with a predefined length (GS1 General Specifications, FNC1
        /// table); 0 for variable-length values.
        /// </summary>
        private static int GetFixedDataLength(string ai)
        {
            switch (ai.Substring(0, 2))
            {
                case "00": return 18;
                case "01": case "02": case "03": return 14;
                case "04": return 16;
                case "11": case "12": case "13": case "15": case "16": case "17": return 6;
                case "20": return 2;
                case "31": case "32": case "33": case "34": case "35": case "36": return 6;
                case "41": return 13;
            }

            switch (ai)
            {
                case "402": return 17;
                case "422": case "424": case "426": return 3;
                case "7003": return 10;
                case "8005": return 6;
                default: return 0;
            }
        }
    }
}
