using CYLATRO.Shared.Patterns.Maybe;

namespace CYLATRO.WMS.Domain.Returns;

/// <summary>
/// Outcome of evaluating candidate order positions for a return booking.
/// </summary>
public sealed class ReturnPositionSelectionResult
{
    /// <summary>
    /// True when every candidate has been fully booked already (no open quantity left).
    /// </summary>
    public bool NoOpenPosition { get; init; }

    /// <summary>
    /// True when more than one candidate is still open and they are not identical,
    /// so the GUI must ask the user to pick one.
    /// </summary>
    public bool RequiresDialog { get; init; }

    /// <summary>
    /// The candidate to book, when exactly one position can be selected automatically.
    /// </summary>
    public May<IReturnBookingCandidate> AutoSelected { get; init; } = May<IReturnBookingCandidate>.NoValue;

    /// <summary>
    /// True when the requested quantity exceeds the open quantity of the auto-selected
    /// candidate. The caller should warn the user without blocking the booking.
    /// </summary>
    public bool ExceedsOpenQuantity { get; init; }
}
