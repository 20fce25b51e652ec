namespace CYLATRO.WMS.Domain.Returns;

/// <summary>
/// POCO representation of a single order position that is eligible for return booking.
/// </summary>
public sealed class ReturnBookingCandidate : IReturnBookingCandidate
{
    /// <inheritdoc />
    public int OrderPositionKey { get; init; }

    /// <inheritdoc />
    public decimal Quantity { get; init; }

    /// <inheritdoc />
    public decimal OpenQuantity { get; init; }
}
