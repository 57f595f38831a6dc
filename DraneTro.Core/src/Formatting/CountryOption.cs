namespace DraneTro.Core.Formatting;

/// <summary>
/// One entry in the country pickers: the two-letter <c>Code</c>, its
/// <c>Name</c>, and the <c>Flag</c> emoji.
/// </summary>
public record CountryOption(string Code, string Name, string Flag);
