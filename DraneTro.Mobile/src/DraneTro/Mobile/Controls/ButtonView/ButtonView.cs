/*
 * Wraps a MAUI Button and an ActivityIndicator stacked in the same cell of one Grid. Text and
 * IsLoading both re-run Render, which swaps the button's label for the spinner and blocks taps
 * while loading. Command is not read by Render; it is passed straight to the inner button.
 */
using System.Windows.Input;

namespace DraneTro.Mobile.Controls.ButtonView;

/// <summary>
/// The main action button of the sign-in and sign-up forms: a button in the BtnMain style that
/// shows a spinner in place of its text and takes no taps while IsLoading is true.
/// </summary>
public class ButtonView : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        nameof(Text), typeof(string), typeof(ButtonView), null,
        propertyChanged: (b, _, _) => ((ButtonView)b).Render());

    /// <summary>
    /// The inner button runs the command itself, so its usual CanExecute handling still applies.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command), typeof(ICommand), typeof(ButtonView), null,
        propertyChanged: (b, _, v) => ((ButtonView)b)._button.Command = (ICommand?)v);

    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(
        nameof(IsLoading), typeof(bool), typeof(ButtonView), false,
        propertyChanged: (b, _, _) => ((ButtonView)b).Render());

    private readonly Button _button = new();
    /// <summary>
    /// Added to the Grid after the button, so it draws on top; being input-transparent, it never
    /// takes the button's taps.
    /// </summary>
    private readonly ActivityIndicator _spinner = new() { IsVisible = false, InputTransparent = true };

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public ButtonView()
    {
        // BtnMain is applied only if the application's resources hold it; otherwise the button
        // keeps the default look.
        if (Application.Current?.Resources.TryGetValue("BtnMain", out var style) == true)
            _button.Style = (Style)style;
        Content = new Grid { Children = { _button, _spinner } };
    }

    private void Render()
    {
        // Render reads both properties each time, so setting Text and IsLoading in either order
        // gives the same result.
        _button.Text = IsLoading ? string.Empty : Text;
        _button.InputTransparent = IsLoading;
        _spinner.IsVisible = _spinner.IsRunning = IsLoading;
    }
}
