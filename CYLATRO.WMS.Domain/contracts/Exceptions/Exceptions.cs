/*
 * Domain exception types for the WMS areas, each deriving from WmsDomainException. The error-code
 * constructor passes the code to Exception as its message, so Message equals ErrorCode. The
 * parameterless constructors leave ErrorCode null and the message at the Exception default. The
 * bin location and shipping box exceptions also accept an inner exception, while the heatmap,
 * employee location and stock query exceptions take only a code.
 */
namespace CYLATRO.WMS.Domain.Contracts.Exceptions
{
    /// <summary>
    /// A refused domain operation; the error code names the rule, the message is the code unless given.
    /// </summary>
    public abstract class WmsDomainException : Exception
    {
        /// <summary>
        /// Leaves ErrorCode null; only the bin location, shipping box and warehouse zone exceptions
        /// expose this path.
        /// </summary>
        protected WmsDomainException()
        {
        }

        /// <summary>
        /// The inner exception is optional and stays null when it is omitted.
        /// </summary>
        protected WmsDomainException(string errorCode, Exception? innerException = null)
            : base(errorCode, innerException)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Set only in the constructor; it is null exactly when the parameterless constructor was
        /// used.
        /// </summary>
        public string? ErrorCode { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement
{
    public sealed class BinLocationException : WmsDomainException
    {
        public BinLocationException()
        {
        }

        public BinLocationException(string errorCode, Exception? innerException = null)
            : base(errorCode, innerException)
        {
        }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationPickHeatmap
{
    public sealed class BinLocationPickHeatmapException : WmsDomainException
    {
        /// <summary>
        /// Accepts a code only, so this exception never carries an inner exception.
        /// </summary>
        public BinLocationPickHeatmapException(string errorCode)
            : base(errorCode)
        {
        }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Exceptions.EmployeeLocationHistory
{
    public sealed class EmployeeLocationException : WmsDomainException
    {
        public EmployeeLocationException(string errorCode)
            : base(errorCode)
        {
        }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Exceptions.ShippingBox
{
    public sealed class ShippingBoxException : WmsDomainException
    {
        public ShippingBoxException()
        {
        }

        public ShippingBoxException(string errorCode, Exception? innerException = null)
            : base(errorCode, innerException)
        {
        }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Exceptions.StockQuery
{
    public sealed class StockQueryException : WmsDomainException
    {
        public StockQueryException(string errorCode)
            : base(errorCode)
        {
        }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Exceptions.WarehouseZone
{
    public sealed class WarehouseZoneException : WmsDomainException
    {
        public WarehouseZoneException()
        {
        }

        public WarehouseZoneException(string errorCode)
            : base(errorCode)
        {
        }
    }
}
