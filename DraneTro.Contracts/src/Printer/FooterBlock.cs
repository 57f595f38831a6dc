using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Printer;

/// <summary>How a block of fiscal footer text is aligned on the printed page.</summary>
public enum FooterBlockAlignment
{
    /// <summary>
    /// Zero is Left, so a block with no alignment set prints left-aligned.
    /// </summary>
    Left = 0,
    Center = 1,
    Right = 2,
}

/// <summary>
/// Text size of a block.
/// </summary>
public enum FooterBlockFontSize
{
    /// <summary>
    /// Zero is Small, so a block with no size set prints small, not Normal.
    /// </summary>
    Small = 0,
    Normal = 1,
    Large = 2,
}
