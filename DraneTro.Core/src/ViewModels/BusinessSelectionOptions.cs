using DraneTro.Contracts.Identity;

namespace DraneTro.Core.ViewModels;

/// <summary>
/// One top-level business category. The tile shows a text glyph,
/// a localized name, and a one-line localized description.
/// </summary>
public record CategoryOption(BusinessCategory Value, string Icon, string NameKey, string DescKey);

/// <summary>
/// One business subcategory. Mirrors
/// <see cref="CategoryOption"/> for visual consistency.
/// </summary>
public record SubcategoryOption(BusinessSubcategory Value, string Icon, string NameKey, string DescKey);
