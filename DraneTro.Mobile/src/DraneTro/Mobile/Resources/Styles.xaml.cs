/*
 * Builds the app's shared styles in code rather than from XAML markup. The constructor registers
 * one factory per style, keyed by control type or by name. Each factory creates a Style whose
 * colours come through ThemeSetter, which resolves a light and a dark resource key via
 * FindResource.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Resources;

public partial class Styles : ResourceDictionary
{
    public Styles()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AddFactory("BasePageStyle", new Func<object>(CreateBasePageStyle), true);
        AddFactory(typeof(ActivityIndicator), new Func<Style>(CreateActivityIndicatorStyle), true);
        AddFactory(typeof(IndicatorView), new Func<Style>(CreateIndicatorViewStyle), true);
        AddFactory(typeof(Border), new Func<Style>(CreateBorderStyle), true);
        AddFactory(typeof(BoxView), new Func<Style>(CreateBoxViewStyle), true);
        AddFactory(typeof(Button), new Func<Style>(CreateButtonStyle), true);
        AddFactory(typeof(CheckBox), new Func<Style>(CreateCheckBoxStyle), true);
        AddFactory(typeof(DatePicker), new Func<Style>(CreateDatePickerStyle), true);
        AddFactory(typeof(Editor), new Func<Style>(CreateEditorStyle), true);
        AddFactory(typeof(Entry), new Func<Style>(CreateEntryStyle), true);
        AddFactory(typeof(ImageButton), new Func<Style>(CreateImageButtonStyle), true);
        AddFactory(typeof(Label), new Func<Style>(CreateLabelStyle), true);
        AddFactory("Headline", new Func<object>(CreateHeadlineStyle), true);
        AddFactory("SubHeadline", new Func<object>(CreateSubHeadlineStyle), true);
        AddFactory(typeof(Picker), new Func<Style>(CreatePickerStyle), true);
        AddFactory(typeof(ProgressBar), new Func<Style>(CreateProgressBarStyle), true);
        AddFactory(typeof(RadioButton), new Func<Style>(CreateRadioButtonStyle), true);
        AddFactory(typeof(RefreshView), new Func<Style>(CreateRefreshViewStyle), true);
        AddFactory(typeof(SearchBar), new Func<Style>(CreateSearchBarStyle), true);
        AddFactory(typeof(SearchHandler), new Func<Style>(CreateSearchHandlerStyle), true);
        AddFactory(typeof(Shadow), new Func<Style>(CreateShadowStyle), true);
        AddFactory(typeof(Slider), new Func<Style>(CreateSliderStyle), true);
        AddFactory(typeof(SwipeItem), new Func<Style>(CreateSwipeItemStyle), true);
        AddFactory(typeof(Switch), new Func<Style>(CreateSwitchStyle), true);
        AddFactory(typeof(TimePicker), new Func<Style>(CreateTimePickerStyle), true);
        AddFactory(typeof(Page), new Func<Style>(CreatePageStyle), true);
        AddFactory(typeof(Shell), new Func<Style>(CreateShellStyle), true);
        AddFactory(typeof(NavigationPage), new Func<Style>(CreateNavigationPageStyle), true);
        AddFactory(typeof(TabbedPage), new Func<Style>(CreateTabbedPageStyle), true);
    }

    /// <summary>
    /// Checks this dictionary first, so its own keys override same-named application resources. If
    /// Application.Current is null, it goes straight to the exception.
    /// </summary>
    private object FindResource(string key)
    {
        if (TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value;
        throw new XamlParseException($"StaticResource not found for key {key}");
    }

    /// <summary>
    /// Both keys are resolved as soon as the style is created, so a missing key throws then, not
    /// when the theme changes.
    /// </summary>
    private Setter ThemeSetter(BindableProperty property, string lightKey, string darkKey)
    {
        var binding = new AppThemeBinding
        {
            Light = FindResource(lightKey),
            Dark = FindResource(darkKey)
        };
        return new Setter { Property = property, Value = binding };
    }

    /// <summary>
    /// Registered under the name "BasePageStyle" rather than a type, and targets ContentPage.
    /// </summary>
    private object CreateBasePageStyle()
    {
        var style = new Style(typeof(ContentPage));
        style.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, "LpBgLight", "LpBgDark"));
        return style;
    }

    private Style CreateActivityIndicatorStyle()
    {
        var style = new Style(typeof(ActivityIndicator));
        style.Setters.Add(ThemeSetter(ActivityIndicator.ColorProperty, "Primary", "White"));
        return style;
    }

    private Style CreateIndicatorViewStyle()
    {
        var style = new Style(typeof(IndicatorView));
        style.Setters.Add(ThemeSetter(IndicatorView.IndicatorColorProperty, "Gray200", "Gray500"));
        style.Setters.Add(ThemeSetter(IndicatorView.SelectedIndicatorColorProperty, "Gray950", "Gray100"));
        return style;
    }

    private Style CreateBoxViewStyle()
    {
        var style = new Style(typeof(BoxView));
        // The background stays transparent while the themed Color fills the box.
        style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
        style.Setters.Add(ThemeSetter(BoxView.ColorProperty, "LpBorderLight", "LpBorderDark"));
        return style;
    }

    private Style CreateImageButtonStyle()
    {
        var style = new Style(typeof(ImageButton));
        // Literal types match each property: double for opacity, width and height requests, int
        // for CornerRadius.
        style.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
        style.Setters.Add(new Setter { Property = ImageButton.BorderColorProperty, Value = Colors.Transparent });
        style.Setters.Add(new Setter { Property = ImageButton.BorderWidthProperty, Value = 0d });
        style.Setters.Add(new Setter { Property = ImageButton.CornerRadiusProperty, Value = 0 });
        style.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 44d });
        style.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 44d });

        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        // Normal and PointerOver have no setters, so in those states the style's base values
        // apply; only Disabled changes anything, lowering opacity to 0.5.
        commonStates.States.Add(new VisualState { Name = "Normal" });
        var disabled = new VisualState { Name = "Disabled" };
        disabled.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.5 });
        commonStates.States.Add(disabled);
        commonStates.States.Add(new VisualState { Name = "PointerOver" });

        var groups = new VisualStateGroupList();
        groups.Add(commonStates);
        style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = groups });
        return style;
    }
}
