namespace DraneTro.Contracts.Identity;

/// <summary>
/// The age thresholds a user creation may color an account with — shared so
/// the API validates and the tenant console offers exactly the same set.
/// Each stands for "at least this many years old" and reads as "N+".
/// 18 stays the baseline; 16/19/20/21 cover lowered and stricter limits.
/// </summary>
public static class AdultAgePolicy
{
  // The default selection: legal adulthood in most jurisdictions.
  public const int Default = 18;

  // Ordered thresholds offered by the console's Adult select.
  public static readonly IReadOnlyList<int> Choices = [16, 18, 19, 20, 21];

  /// <summary>
  /// Only the listed thresholds pass, so 17 or 22 are rejected even though they fall between or
  /// beyond valid values. The check is a linear scan over five entries.
  /// </summary>
  public static bool IsValid(int age) => Choices.Contains(age);

  // Renders the threshold the way the account color and the select label show it.
  public static string Label(int age) => $"{age}+";
}
