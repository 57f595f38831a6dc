using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Common;
using DraneTro.Core.Inventory;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// The alcohol part of a product form: whether the product is alcohol, its category and its
/// strength. Until the operator chooses a category, the one the product's name suggests stands in,
/// and follows the name as it is typed.
/// </summary>
public sealed partial class AlcoholCategoryEditor : ObservableObject
{
    private readonly ModuleService _modules;

    public AlcoholCategoryEditor(ModuleService modules) => _modules = modules;

    /// <summary>The categories the operator chooses from.</summary>
    public static IReadOnlyList<AlcoholCategory> Categories { get; } =
        [AlcoholCategory.A, AlcoholCategory.B, AlcoholCategory.C];

    /// <summary>Shown only where the organization keeps alcohol categories.</summary>
    public bool IsVisible => _modules.IsAlcoholCategoriesEnabled;

    [ObservableProperty] private bool _isAlcohol;
    [ObservableProperty] private AlcoholCategory? _category;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsPercentValid))]
    private decimal? _percent;

    /// <summary>Whether <see cref="Category"/> is the name's suggestion rather than a choice.</summary>
    [ObservableProperty] private bool _isCategorySuggested;

    /// <summary>A strength is optional; a stated one is a percentage above zero.</summary>
    public bool IsPercentValid => Percent is null or (> 0m and <= 100m);

    /// <summary>Fills the form from a saved product; its category counts as chosen.</summary>
    public void Load(AlcoholCategory? category, decimal? percent)
    {
        IsAlcohol = category is not null;
        Category = category;
        Percent = percent;
        IsCategorySuggested = false;
    }

    public void SetIsAlcohol(bool isAlcohol, string name)
    {
        IsAlcohol = isAlcohol;
        if (isAlcohol && Category is null) Suggest(name);
    }

    public void Choose(AlcoholCategory category)
    {
        Category = category;
        IsCategorySuggested = false;
    }

    public void SetPercent(decimal? percent) => Percent = percent;

    /// <summary>A new name suggests again, unless the operator has chosen a category.</summary>
    public void NameChanged(string name)
    {
        if (IsAlcohol && (Category is null || IsCategorySuggested)) Suggest(name);
    }

    private void Suggest(string name)
    {
        var suggestion = AlcoholClassifier.Suggest(name);
        Category = suggestion?.Category;
        IsCategorySuggested = suggestion is not null;
        // A strength stated in the name fills an empty strength only.
        if (suggestion?.Percent is { } percent && Percent is null) Percent = percent;
    }
}
