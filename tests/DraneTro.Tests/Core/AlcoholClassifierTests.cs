/*
 * Feeds product names to AlcoholClassifier.Suggest and checks the category and stated strength it
 * returns, or that it returns nothing.
 */
using DraneTro.Contracts.Common;
using DraneTro.Core.Inventory;

namespace DraneTro.Tests.Core;

/// <summary>The alcohol category a product's name suggests.</summary>
public class AlcoholClassifierTests
{
    /// <summary>
    /// Strength is read from a percent figure, including a comma decimal as in 5,5; "Aperol z gin"
    /// is expected to get category C, the same category as "Gin 40%".
    /// </summary>
    [Theory]
    [InlineData("Piwo Tyskie 5,5%", AlcoholCategory.A, 5.5)]
    [InlineData("Wino czerwone Merlot", AlcoholCategory.B, null)]
    [InlineData("Wódka Żubrówka", AlcoholCategory.C, null)]
    [InlineData("Aperol z gin", AlcoholCategory.C, null)]
    [InlineData("Nalewka domowa 12%", AlcoholCategory.B, 12.0)]
    [InlineData("Gin 40%", AlcoholCategory.C, 40.0)]
    public void The_name_suggests_a_category_and_the_strength_it_states(string name, AlcoholCategory category, double? percent)
    {
        var suggestion = AlcoholClassifier.Suggest(name);

        Assert.NotNull(suggestion);
        Assert.Equal(category, suggestion.Category);
        // Attribute arguments cannot be decimal, so the percent arrives as double? and is cast
        // before comparing.
        Assert.Equal((decimal?)percent, suggestion.Percent);
    }

    /// <summary>
    /// A percent alone is not enough: "Lemoniada 0,5%" states one and still gets null.
    /// </summary>
    [Theory]
    [InlineData("Piwo bezalkoholowe")]
    [InlineData("Lemoniada 0,5%")]
    [InlineData("Zupa pomidorowa")]
    [InlineData("  ")]
    public void Alcohol_free_or_unknown_names_suggest_nothing(string name)
        => Assert.Null(AlcoholClassifier.Suggest(name));
}
