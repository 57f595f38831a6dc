/*
 * Connects the main page's navigation buttons to the MainViewModel held as binding context. Each
 * section button runs the shared NavigateCommand, reports its selected state through
 * IconButton.IsSelected, and gains data triggers that restyle it while its section is active. The
 * icon glyph color, and on two buttons the border color, are bound to the button's own TextColor,
 * so a trigger that changes the text color recolors those too. The printers and PIN buttons show
 * or hide according to view-model flags.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using UiButton = Microsoft.Maui.Controls.Button;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage
{
    /// <summary>
    /// Must run after the buttons and their images exist: an icon is bound only if ImageSource is
    /// already a FontImageSource at call time, so an image assigned later gets no color binding.
    /// </summary>
    private void ApplyNavigationBindings()
    {
        if (_navGeneralButton.ImageSource is FontImageSource generalIcon)
            generalIcon.SetBinding(FontImageSource.ColorProperty, static (UiButton source) => source.TextColor, source: _navGeneralButton);
        _navGeneralButton.SetBinding(UiButton.CommandProperty, static (MainViewModel source) => source.NavigateCommand);
        _navGeneralButton.SetBinding(IconButton.IsSelectedProperty, static (MainViewModel source) => source.IsSettingsGeneralActive);
        // Unlike the printers and unsent-orders buttons, the general button gets no text-color,
        // border or label triggers here.
        _navGeneralButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.IsSettingsGeneralActive), BackgroundColorProperty, Colors.DodgerBlue));

        _navPrintersButton.SetBinding(IsVisibleProperty, static (MainViewModel source) => source.CanEditPrinters);
        _navPrintersButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.IsSettingsPrintersActive), UiButton.TextColorProperty, Color.FromArgb("#E5E5E5")));
        // The border follows TextColor, which the trigger above switches to the lighter color
        // while the printers section is active.
        _navPrintersButton.SetBinding(UiButton.BorderColorProperty, static (UiButton source) => source.TextColor, source: RelativeBindingSource.Self);
        // The label text is set only while ShowNavLabels is true; otherwise the button keeps
        // whatever Text it already had.
        _navPrintersButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.ShowNavLabels), UiButton.TextProperty, "Printere"));
        if (_navPrintersButton.ImageSource is FontImageSource printersIcon)
            printersIcon.SetBinding(FontImageSource.ColorProperty, static (UiButton source) => source.TextColor, source: _navPrintersButton);
        _navPrintersButton.SetBinding(UiButton.CommandProperty, static (MainViewModel source) => source.NavigateCommand);
        _navPrintersButton.SetBinding(IconButton.IsSelectedProperty, static (MainViewModel source) => source.IsSettingsPrintersActive);
        _navPrintersButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.IsSettingsPrintersActive), BackgroundColorProperty, Colors.DodgerBlue));

        _navUnsentOrdersButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.IsSettingsUnsentOrdersActive), UiButton.TextColorProperty, Color.FromArgb("#E5E5E5")));
        _navUnsentOrdersButton.SetBinding(UiButton.BorderColorProperty, static (UiButton source) => source.TextColor, source: RelativeBindingSource.Self);
        _navUnsentOrdersButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.ShowNavLabels), UiButton.TextProperty, "Ord"));
        if (_navUnsentOrdersButton.ImageSource is FontImageSource unsentOrdersIcon)
            unsentOrdersIcon.SetBinding(FontImageSource.ColorProperty, static (UiButton source) => source.TextColor, source: _navUnsentOrdersButton);
        _navUnsentOrdersButton.SetBinding(UiButton.CommandProperty, static (MainViewModel source) => source.NavigateCommand);
        _navUnsentOrdersButton.SetBinding(IconButton.IsSelectedProperty, static (MainViewModel source) => source.IsSettingsUnsentOrdersActive);
        _navUnsentOrdersButton.Triggers.Add(WhenActive(BindingBase.Create(static (MainViewModel source) => source.IsSettingsUnsentOrdersActive), BackgroundColorProperty, Colors.DodgerBlue));

        _navPinButton.SetBinding(IsVisibleProperty, static (MainViewModel source) => source.HasPin);
    }

    /// <summary>
    /// Applies value to property while the binding yields true; once it turns false, the setter is
    /// undone and the property falls back to its previous value.
    /// </summary>
    private static DataTrigger WhenActive(BindingBase binding, BindableProperty property, object value)
        => new(typeof(UiButton))
        {
            Binding = binding,
            Value = true,
            Setters = { new Setter { Property = property, Value = value } }
        };
}
