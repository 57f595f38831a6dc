/*
 * Switch control whose IsToggled state binds two-way. A click flips the state only while the
 * control is enabled, and each change of IsToggled redraws the visuals by fading the on-track and
 * sliding the thumb.
 */
using System.Diagnostics.CodeAnalysis;

namespace DraneTro.Mobile.Controls.ToggleSwitch;

public partial class ToggleSwitch : ContentView
{
    /// <summary>
    /// Horizontal distance, in device-independent units, that the thumb moves between the off and
    /// on positions.
    /// </summary>
    private const double ThumbTravel = 16;
    private const double DisabledOpacity = 0.5;

    public static readonly BindableProperty IsToggledProperty =
        BindableProperty.Create(
            nameof(IsToggled),
            typeof(bool),
            typeof(ToggleSwitch),
            false,
            BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((ToggleSwitch)bindable).Render());

    public bool IsToggled
    {
        get => (bool)GetValue(IsToggledProperty);
        set => SetValue(IsToggledProperty, value);
    }

    public ToggleSwitch()
    {
        InitializeComponent();
        // Runs after InitializeComponent because OnTrack and Thumb only exist once the XAML is
        // loaded; this draws the initial off state.
        Render();
    }

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Dims the whole control to half opacity while it is disabled.
        if (propertyName == IsEnabledProperty.PropertyName)
            Opacity = IsEnabled ? 1 : DisabledOpacity;
    }

    private void OnClicked(object? sender, EventArgs e)
    {
        if (IsEnabled)
            IsToggled = !IsToggled;
    }

    private void Render()
    {
        // When on, the track is fully shown and the thumb sits at 16; when off, the track is
        // hidden and the thumb sits at 0.
        OnTrack.Opacity = IsToggled ? 1 : 0;
        Thumb.TranslationX = IsToggled ? ThumbTravel : 0;
    }
}
