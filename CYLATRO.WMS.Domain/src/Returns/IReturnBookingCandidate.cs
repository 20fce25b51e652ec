namespace CYLATRO.WMS.Domain.Returns;

/// <summary>
/// Return candidate item that can be turned into a retoure booking.
/// </summary>
public interface IReturnBookingCandidate
{
  /// <summary>
  /// Order position key of the candidate.
  /// </summary>
  int OrderPositionKey { get; }

  /// <summary>
  /// Quantity to book.
  /// </summary>
  decimal Quantity { get; }

  /// <summary>
  /// Open quantity of the order position.
  /// </summary>
  decimal OpenQuantity { get; }
}
