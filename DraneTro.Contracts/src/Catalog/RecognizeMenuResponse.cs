/*
 * Carries a suggested category name plus the list of recognized menu items.
 */
namespace DraneTro.Contracts.Catalog;

public record RecognizeMenuResponse(
    string SuggestedCategoryName,
    IReadOnlyList<RecognizedItemDto> Items);
