namespace CYLATRO.MobileApp.Shared.Core;

/// <summary>
/// Marker of the domain models that the DomainModelFactory creates.
/// </summary>
public interface IDomainModel
{
}
