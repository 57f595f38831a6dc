/*
 * Labelled chip, pairing a chip kind with its display text.
 */
namespace DraneTro.Core.ViewModels.OrderEntry;

public sealed record CatalogItemChip(CatalogItemChipKind Kind, string Text);
