using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.Inventory;

/// <summary>A category's name belongs to the locale: a standard category persists no stored
/// name, so its translated text is looked up through the current locale by key.</summary>
public static class ProductCategoryText
{
    /// <summary>The locale-key prefix of a standard category's name, shared by every UI.</summary>
    public const string StandardKeyPrefix = "inventoryCategory.std.";

    /// <summary>The locale key that translates <paramref name="key"/>.</summary>
    public static string LocaleKey(StandardProductCategory key) => StandardKeyPrefix + key;

    /// <summary>A category's displayed name: the stored name for a user category — which also wins
    /// for a standard one once the operator has renamed it — else the looked-up locale value.</summary>
    public static string Name(ProductCategoryDto category, Func<string, string> lookup)
        => string.IsNullOrWhiteSpace(category.Name)
            ? category.StandardKey is { } key ? lookup(LocaleKey(key)) : string.Empty
            : category.Name;

    /// <summary>A category's looked-up default name — the translated value of its standard key,
    /// ignoring any rename. <c>null</c> for a user category, which has no default.</summary>
    public static string? DefaultName(ProductCategoryDto category, Func<string, string> lookup)
        => category.StandardKey is { } key ? lookup(LocaleKey(key)) : null;

    /// <summary>The displayed name of the category with <paramref name="categoryId"/> among
    /// <paramref name="categories"/>, or <c>null</c> when it is absent.</summary>
    public static string? NameOf(IEnumerable<ProductCategoryDto> categories, Guid categoryId, Func<string, string> lookup)
        => categories.FirstOrDefault(c => c.Id == categoryId) is { } category ? Name(category, lookup) : null;
}
