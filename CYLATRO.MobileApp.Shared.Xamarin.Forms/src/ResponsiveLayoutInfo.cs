namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// The size class of a page, worked out from its size whenever that changes.
    /// </summary>
    public class ResponsiveLayoutInfo
    {
        /// <summary>
        /// Pages narrower than this count as phone layout.
        /// </summary>
        public const double PhoneMaxWidth = 600;

        /// <summary>
        /// Pages lower than this have little room for lists.
        /// </summary>
        public const double LowMaxHeight = 500;

        public ResponsiveLayoutInfo(double width, double height)
        {
            IsPhone = width < PhoneMaxWidth;
            IsLowHeight = height < LowMaxHeight;
        }

        public bool IsPhone { get; }

        public bool IsLowHeight { get; }

        public override bool Equals(object obj)
        {
            return obj is ResponsiveLayoutInfo other && other.IsPhone == IsPhone && other.IsLowHeight == IsLowHeight;
        }

        public override int GetHashCode()
        {
            return (IsPhone ? 1 : 0) + (IsLowHeight ? 2 : 0);
        }
    }
}
