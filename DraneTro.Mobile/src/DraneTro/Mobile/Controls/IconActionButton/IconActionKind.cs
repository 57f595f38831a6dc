namespace DraneTro.Mobile.Controls.IconActionButton
{
    /// <summary>
    /// Each kind picks a fill and a matching foreground pair; only Outline has a border and no
    /// fill.
    /// </summary>
    public enum IconActionKind
    {
        /// <summary>
        /// Only Outline takes its colour from the type; the other kinds use a fixed palette.
        /// </summary>
        Outline,  // white + border + type color
        Accent,   // primary + on-primary    (theme-wide primary buttons)
        Success,  // green fill + on-success (cash, additions, success actions)
        Danger,   // red fill + on-danger     (refunds, destructive actions)
        Violet,   // violet fill + on-violet  (reports like Z)
        Purple    // purple fill + on-purple  (refunds / withdrawal)
    }
}
