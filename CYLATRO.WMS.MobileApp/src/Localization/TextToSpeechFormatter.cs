/*
 * Prepares storage place names for speech output by splitting them at separators and joining the
 * parts with commas.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class TextToSpeechFormatter : ITextToSpeechFormatter, ICultureInfoContainer
    {
        private readonly ICultureInfoWrapper _cultureInfoWrapper;

        public TextToSpeechFormatter(ICultureInfoWrapper cultureInfoWrapper)
        {
            _cultureInfoWrapper = cultureInfoWrapper ?? throw new ArgumentNullException(nameof(cultureInfoWrapper));
        }
        
        public System.Globalization.CultureInfo CultureInfo => _cultureInfoWrapper.CultureInfo;

        public string FormatLagerplatz(string name)
        {
            if (name == null)
            {
                return null;
            }

            // Parts that parse as int are replaced by their plain form, so leading zeros drop:
            // "A-01.002" becomes "A, 1, 2". Adjacent separators leave empty parts, so "A--1"
            // becomes "A, , 1".
            string[] nameParts = name.Split('.', '/', '_', '-');
            if (nameParts.Length == 0)
            {
                return name;
            }

            var solvableNumberParts = new List<string>();
            foreach (var part in nameParts)
            {
                var soundablePart = int.TryParse(part, out int intParsed) ? intParsed.ToString() : part;
                solvableNumberParts.Add(soundablePart);
            }

            return string.Join(", ", solvableNumberParts);
        }
    }
}
