/*
 * Plain mutable data carrying a quantity with the shipping key, item key, item number and item
 * name; the keys start as new instances and the strings as empty, so none start null.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class SaveableContentItemDto : ISaveableContentItemDto
{
    /// <inheritdoc />
    public decimal Quantity { get; set; }

    /// <inheritdoc />
    public VersandKey VersandKey { get; set; } = new();

    /// <inheritdoc />
    public ArtikelKey ArtikelKey { get; set; } = new();

    /// <inheritdoc />
    public string ArtNr { get; set; } = string.Empty;

    /// <inheritdoc />
    public string ArtName { get; set; } = string.Empty;
}
