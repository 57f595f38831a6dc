/*
 * Edits a whole number of seconds through a text entry and up/down buttons. Each edit path writes
 * Value, whose change callback rewrites the entry text. Edits clamp Value from below at Minimum,
 * with no upper bound.
 */
using System.Globalization;

namespace DraneTro.Mobile.Controls.SecondsInput;

public partial class SecondsInput : ContentView
{
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(
        nameof(Value), typeof(int), typeof(SecondsInput), 0,
        BindingMode.TwoWay,
        propertyChanged: static (b, _, _) => ((SecondsInput)b).Render());

    public static readonly BindableProperty MinimumProperty = BindableProperty.Create(
        nameof(Minimum), typeof(int), typeof(SecondsInput), 10);

    /// <summary>Liczba sekund.</summary>
    public int Value
    {
        get => (int)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <summary>Najmniejsza dopuszczalna wartość.</summary>
    public int Minimum
    {
        get => (int)GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    private const double DisabledOpacity = 0.4;

    public SecondsInput()
    {
        InitializeComponent();
        Render();
    }

    /// <summary>
    /// Tracks IsEnabled so a disabled control is drawn at reduced opacity.
    /// </summary>
    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == nameof(IsEnabled))
            Opacity = IsEnabled ? 1 : DisabledOpacity;
    }

    private void Render()
    {
        ValueEntry.Text = Value.ToString(CultureInfo.InvariantCulture);
    }

    private void OnUpClicked(object? sender, EventArgs e)
    {
        // Clamps from below only. With Value 5 and Minimum 10, one press up gives 10, not 6.
        if (IsEnabled) Value = Math.Max(Minimum, Value + 1);
    }

    private void OnDownClicked(object? sender, EventArgs e)
    {
        if (IsEnabled) Value = Math.Max(Minimum, Value - 1);
    }

    private void OnEntryCommitted(object? sender, EventArgs e)
    {
        // NumberStyles.None accepts bare digits only, so signs, spaces or separators fail to parse
        // and Value is left unchanged.
        if (int.TryParse(ValueEntry.Text, NumberStyles.None,
                CultureInfo.InvariantCulture, out var parsed))
            Value = Math.Max(Minimum, parsed);
        // Re-renders unconditionally. When Value does not change, such as after a failed parse or
        // typing "07" over 7, no property-changed callback fires.
        Render();
    }
}
