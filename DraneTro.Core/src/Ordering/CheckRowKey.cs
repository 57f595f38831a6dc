namespace DraneTro.Core.Ordering;

/// <summary>
/// Identity of a row in the check column. A separator row can share its
/// <see cref="Id"/> with a real line, so a row's identity is the line plus
/// <see cref="IsSeparator"/>.
/// </summary>
public readonly record struct CheckRowKey(Guid Id, bool IsSeparator);
