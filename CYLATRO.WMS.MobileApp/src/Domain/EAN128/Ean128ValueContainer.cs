using System;

namespace CYLATRO.WMS.Domain.EAN128
{
    /// <summary>
    /// Values read from a GS1-128 (EAN-128) code. A value whose application identifier is not in
    /// the code keeps its default: null, 0 or <see cref="DateTime.MinValue" />.
    /// </summary>
    public class Ean128ValueContainer
    {
        /// <summary>
        /// AI 01, or AI 02 (GTIN of the contained items) when the code has no AI 01.
        /// </summary>
        public string GTIN { get; set; }

        /// <summary>
        /// AI 10, batch or lot number.
        /// </summary>
        public string Charge { get; set; }

        /// <summary>
        /// AI 17 (expiry date), or AI 15 (best before date) when the code has no AI 17.
        /// </summary>
        public DateTime Mhd { get; set; } = DateTime.MinValue;

        /// <summary>
        /// AI 21, serial number.
        /// </summary>
        public string Seriennummer { get; set; }

        /// <summary>
        /// AI 30 (variable count), or AI 37 (count of trade items) when the code has no AI 30.
        /// </summary>
        public int Anzahl { get; set; }
    }
}
