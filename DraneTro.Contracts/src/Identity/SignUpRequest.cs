using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Public self-serve sign-up. Creates a new Organization and its owner user in one call.
/// </summary>
/// <param name="Name">Display name of the new organization.</param>
/// <param name="Slug">Slug of the new organization.</param>
/// <param name="Email">Organization contact email.</param>
/// <param name="CountryCode">ISO 3166-1 alpha-2 country code. Optional.</param>
/// <param name="SeedDemoData">When true, populate the new org with demo customers/products/etc.</param>
/// <param name="AcceptedTermsVersion">
/// The version of the Terms of Service + Privacy Policy the registrant accepted by checking the sign-up box.
/// </param>
/// <param name="BusinessCategory">
/// Optional — the organization's Business Category (e.g. <c>General</c>, <c>FoodAndBeverage</c>).
/// </param>
/// <param name="BusinessSubcategory">
/// Optional — the organization's Business Subcategory (e.g. <c>Restaurant</c>, <c>Cafe</c>).
/// </param>
/// <param name="Password">The new account's password.</param>
/// <param name="UserName">The new account's user name.</param>
/// <param name="FirstName">The new account's first name.</param>
/// <param name="LastName">The new account's last name.</param>
/// <param name="DemoPreset">
/// Optional demo-data profile for sign-up demo seeding.
/// </param>
public record SignUpRequest(
    [Required] string Name,
    [Required] string Slug,
    [Required] string Email,
    string? CountryCode = null,
    BusinessCategory? BusinessCategory = null,
    BusinessSubcategory? BusinessSubcategory = null,
    bool SeedDemoData = false,
    DemoOrgPreset? DemoPreset = null,
    string? AcceptedTermsVersion = null,
    [Required] string Password = "",
    [Required] string UserName = "",
    [Required] string FirstName = "",
    [Required] string LastName = "");
