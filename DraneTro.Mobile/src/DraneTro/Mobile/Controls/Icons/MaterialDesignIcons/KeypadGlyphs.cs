namespace DraneTro.Mobile.Controls.Icons.MaterialDesignIcons;

/// <summary>
/// The payment keypad's key glyphs. The icon art is missing, so each key shows its character,
/// centred and in the key's text colour.
/// </summary>
public abstract class KeypadGlyph : Label
{
    protected KeypadGlyph(string glyph)
    {
        Text = glyph;
        FontSize = 14;
        HorizontalTextAlignment = TextAlignment.Center;
        VerticalTextAlignment = TextAlignment.Center;
        InputTransparent = true;
    }
}

public sealed class Numeric0KIcon() : KeypadGlyph("0");

public sealed class Numeric1KIcon() : KeypadGlyph("1");

public sealed class Numeric2KIcon() : KeypadGlyph("2");

public sealed class Numeric3KIcon() : KeypadGlyph("3");

public sealed class Numeric4KIcon() : KeypadGlyph("4");

public sealed class Numeric5KIcon() : KeypadGlyph("5");

public sealed class Numeric6KIcon() : KeypadGlyph("6");

public sealed class Numeric7KIcon() : KeypadGlyph("7");

public sealed class Numeric8KIcon() : KeypadGlyph("8");

public sealed class Numeric9KIcon() : KeypadGlyph("9");

public sealed class AsteriskKIcon() : KeypadGlyph("*");

public sealed class DeletePKIcon() : KeypadGlyph("⌫");
