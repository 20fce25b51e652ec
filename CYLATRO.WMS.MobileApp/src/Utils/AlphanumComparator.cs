/*
 * Orders strings naturally by splitting each into alternating runs of digits and non-digits and
 * comparing the runs pairwise from the left. Digit runs compare by numeric value, other runs by
 * ordinary string comparison, and the first unequal pair decides the result. Compare calls InChunk
 * while growing each run to decide where the run ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.Utils
{
    public class AlphanumComparator : IComparer<object>
    {
        private enum ChunkType : int { Alphanumeric, Numeric };
        /// <summary>
        /// Reports whether ch continues a run whose first character is otherCh: a digit continues a
        /// digit run and a non-digit continues a non-digit run.
        /// </summary>
        private bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
            {
                type = ChunkType.Numeric;
            }

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch))
                || (type == ChunkType.Numeric && !char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Non-string arguments compare as equal. If one string runs out while the other still has
        /// characters, the shorter one sorts first, so "A1" comes before "A1B". Two empty strings
        /// give 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (!(x is string s1) || !(y is string s2))
            {
                return 0;
            }

            var thisMarker = 0;
            var thatMarker = 0;
            var thisNumericChunk = 0m;
            var thatNumericChunk = 0m;

            while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
            {
                if (thisMarker >= s1.Length)
                {
                    return -1;
                }
                else if (thatMarker >= s2.Length)
                {
                    return 1;
                }
                var thisCh = s1[thisMarker];
                var thatCh = s2[thatMarker];

                var thisChunk = new StringBuilder();
                var thatChunk = new StringBuilder();

                // The run starts empty, so its first character is always taken, and that character
                // fixes the run's type for the rest of the loop.
                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
                {
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
                {
                    thatChunk.Append(thatCh);
                    thatMarker++;

                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                    }
                }

                var result = 0;
                // If both chunks contain numeric characters, sort them numerically
                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
                {
                    thisNumericChunk = Convert.ToDecimal(thisChunk.ToString());
                    thatNumericChunk = Convert.ToDecimal(thatChunk.ToString());

                    if (thisNumericChunk < thatNumericChunk)
                    {
                        result = -1;
                    }

                    if (thisNumericChunk > thatNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0)
                    return result;
            }

            return 0;
        }
    }
}
