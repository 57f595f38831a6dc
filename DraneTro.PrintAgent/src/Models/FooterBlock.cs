/*
 * One configurable header or footer text block; alignment defaults to centre and font size to
 * normal.
 */
namespace DraneTro.PrintAgent.Models;

public class FooterBlock
{
    public string Text { get; set; } = string.Empty;
    public FooterBlockAlignment Alignment { get; set; } = FooterBlockAlignment.Center;
    public FooterBlockFontSize FontSize { get; set; } = FooterBlockFontSize.Normal;
}

public enum FooterBlockAlignment
{
    Left,
    Center,
    Right,
}
