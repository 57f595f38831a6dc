/*
 * Builds the settings screen's visual tree in code as one root grid: a scrolling column of four
 * pages, with dialog overlays stacked above it. Each page and most dialogs are a DeferredView
 * whose IsActive is bound to a view-model flag and whose template wraps a factory method. The
 * forget-confirm and PIN-saved dialogs are built immediately and shown or hidden through IsVisible
 * bindings. Both of those dialogs share the header, divider, body and footer frame from
 * CreateDialog. Text comes from translation bindings made by Tr, and styles, brushes and
 * converters come from Res, which throws when a key is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    /// <summary>
    /// The attribute tells the compiler that SettingsRoot is non-null once this method returns, and
    /// the first statement's assignment keeps that promise.
    /// </summary>
    [MemberNotNull(nameof(SettingsRoot))]
    private void InitializeComponent()
    {
        SettingsRoot = this;

        var pages = new VerticalStackLayout
        {
            Padding = new Thickness(12, 8, 12, 24),
            Spacing = 16,
        };
        pages.Children.Add(CreateDeferredView("IsGeneralPage", CreateGeneralPage));
        pages.Children.Add(CreateDeferredView("IsUnsentOrdersPage", CreateUnsentOrdersPage));
        pages.Children.Add(CreateDeferredView("IsPrintersPage", CreatePrintersPage));
        pages.Children.Add(CreateDeferredView("IsProfilePage", CreateProfilePage));

        var root = new Grid();
        root.Children.Add(new ScrollView { Content = pages });
        root.Children.Add(CreateForgetConfirmDialog());
        root.Children.Add(CreateDeferredView("IsEditProfileVisible", CreateEditProfileDialog));
        root.Children.Add(CreateDeferredView("IsChangePasswordVisible", CreateChangePasswordDialog));
        root.Children.Add(CreateDeferredView("IsChangePinVisible", CreateChangePinDialog));
        root.Children.Add(CreatePinSavedDialog());
        root.Children.Add(CreateDeferredView("IsPrinterConfigVisible", new DialogTemplates().CreatePrinterConfigDialog));

        Content = root;
    }

    /// <summary>
    /// Builds the confirmation shown while IsForgetConfirmVisible is true, with a layered
    /// danger-coloured key icon above the message.
    /// </summary>
    private View CreateForgetConfirmDialog()
    {
        var icon = new Grid
        {
            WidthRequest = 40,
            HeightRequest = 40,
            HorizontalOptions = LayoutOptions.Start,
        };

        // The fill and ring share one style and one danger brush; the fill paints it as background
        // at 10% opacity and the ring as a 1.5-wide stroke at 30%.
        var iconFill = new Border { StrokeThickness = 0, Opacity = 0.1 };
        iconFill.SetValue(VisualElement.StyleProperty, Res("ConfirmIconLayer"));
        iconFill.SetValue(VisualElement.BackgroundProperty, Res("LpDangerTextBrush"));
        icon.Children.Add(iconFill);

        var iconRing = new Border { StrokeThickness = 1.5, Opacity = 0.3 };
        iconRing.SetValue(VisualElement.StyleProperty, Res("ConfirmIconLayer"));
        iconRing.SetValue(Border.StrokeProperty, Res("LpDangerTextBrush"));
        icon.Children.Add(iconRing);

        var iconImage = new TintedImage
        {
            Source = ImageSource.FromFile("key_icon.png"),
            WidthRequest = 16,
            HeightRequest = 16,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        // The image tint switches between the light and dark danger resources with the app theme.
        iconImage.SetAppTheme(TintedImage.TintColorProperty, Res("LpDangerTextLight"), Res("LpDangerTextDark"));
        icon.Children.Add(iconImage);

        var message = new Label();
        message.SetBinding(Label.TextProperty, Tr("mobile.settings.forget.confirm"));
        message.SetValue(VisualElement.StyleProperty, Res("ConfirmDialogMessage"));

        var body = new VerticalStackLayout();
        body.SetValue(VisualElement.StyleProperty, Res("ModalBody"));
        body.Children.Add(icon);
        body.Children.Add(message);

        var footer = new HorizontalStackLayout();
        footer.SetValue(VisualElement.StyleProperty, Res("ModalFooter"));
        // Both buttons disable themselves while IsBusy is true, so neither command can be started
        // a second time during a busy period.
        footer.Children.Add(CreateFooterButton("nav.no", "UiBtnGhost", "CancelForgetCommand", disableWhenBusy: true));
        footer.Children.Add(CreateFooterButton("mobile.settings.forget.action", "UiBtnDanger", "ConfirmForgetCommand", disableWhenBusy: true));

        return CreateDialog("IsForgetConfirmVisible", "mobile.settings.forget.action", body, footer);
    }

    /// <summary>
    /// Builds the dialog that shows the profile's staff ID after a PIN is saved; its buttons stay
    /// enabled regardless of IsBusy.
    /// </summary>
    private View CreatePinSavedDialog()
    {
        var body = new VerticalStackLayout();
        body.SetValue(VisualElement.StyleProperty, Res("ModalBody"));
        body.Spacing = 8;

        var staffIdHint = new Label();
        staffIdHint.SetBinding(Label.TextProperty, Tr("profile.pinSaved.staffId"));
        staffIdHint.SetValue(VisualElement.StyleProperty, Res("SettingsRowHint"));
        body.Children.Add(staffIdHint);

        var staffId = new Label
        {
            FontFamily = "InterBold",
            FontSize = 28,
            CharacterSpacing = 2,
        };
        // A plain path binding against the view's binding context, unlike the translated labels
        // around it.
        staffId.SetBinding(Label.TextProperty, new Binding("Profile.StaffId"));
        staffId.SetAppTheme(Label.TextColorProperty, Res("LpAccentLight"), Res("LpAccentDark"));
        body.Children.Add(staffId);

        var hint = new Label();
        hint.SetBinding(Label.TextProperty, Tr("profile.pinSaved.hint"));
        hint.SetValue(VisualElement.StyleProperty, Res("ConfirmDialogMessage"));
        body.Children.Add(hint);

        var footer = new HorizontalStackLayout();
        footer.SetValue(VisualElement.StyleProperty, Res("ModalFooter"));
        footer.Children.Add(CreateFooterButton("profile.pinSaved.later", "UiBtnGhost", "ClosePinSavedCommand", disableWhenBusy: false));
        footer.Children.Add(CreateFooterButton("profile.pinSaved.tryLock", "UiBtnAction", "TryLockCommand", disableWhenBusy: false));

        return CreateDialog("IsPinSavedVisible", "profile.pinSaved.title", body, footer);
    }

    /// <summary>
    /// Wraps body and footer in a scrim overlay whose visibility follows the bool at isVisiblePath
    /// on the binding context.
    /// </summary>
    private View CreateDialog(string isVisiblePath, string titleKey, View body, View footer)
    {
        var overlay = new Grid();
        overlay.SetBinding(VisualElement.IsVisibleProperty, new Binding(isVisiblePath));
        overlay.SetValue(VisualElement.StyleProperty, Res("DialogScrim"));

        var dismiss = new Button();
        dismiss.SetValue(VisualElement.StyleProperty, Res("DialogDismiss"));
        // The dismiss button is added before the surface, so it sits beneath the surface in the
        // same grid cell.
        overlay.Children.Add(dismiss);

        var surface = new Border();
        surface.SetValue(VisualElement.StyleProperty, Res("ConfirmDialogSurface"));

        var layout = new VerticalStackLayout { Spacing = 0 };

        var header = new Grid();
        header.SetValue(VisualElement.StyleProperty, Res("ModalHeader"));
        var title = new Label();
        title.SetBinding(Label.TextProperty, Tr(titleKey));
        title.SetValue(VisualElement.StyleProperty, Res("ConfirmDialogTitle"));
        header.Children.Add(title);
        layout.Children.Add(header);

        layout.Children.Add(CreateDivider());
        layout.Children.Add(body);
        layout.Children.Add(CreateDivider());
        layout.Children.Add(footer);

        surface.Content = layout;
        overlay.Children.Add(surface);
        return overlay;
    }

    /// <summary>
    /// Makes a footer button with translated text, a style and a command bound by path. When
    /// disableWhenBusy is true, IsEnabled is bound to IsBusy through the inverse converter.
    /// </summary>
    private Button CreateFooterButton(string textKey, string styleKey, string commandPath, bool disableWhenBusy)
    {
        var button = new Button();
        button.SetBinding(Button.TextProperty, Tr(textKey));
        button.SetValue(VisualElement.StyleProperty, Res(styleKey));
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
        if (disableWhenBusy)
        {
            // The cast throws if the resource is not an IValueConverter, and Res throws if the key
            // is absent.
            var converter = (IValueConverter)Res("InverseBoolConverter");
            button.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy", converter: converter));
        }
        return button;
    }

    private BoxView CreateDivider()
    {
        var divider = new BoxView { HeightRequest = 1 };
        divider.SetAppTheme(BoxView.ColorProperty, Res("LpBorderLight"), Res("LpBorderDark"));
        return divider;
    }

    /// <summary>
    /// DataTemplate calls loadTemplate each time it creates content, so a factory that returns a
    /// new view yields a new tree for each use.
    /// </summary>
    private static DeferredView CreateDeferredView(string isActivePath, Func<object> loadTemplate)
    {
        var view = new DeferredView();
        view.SetBinding(DeferredView.IsActiveProperty, new Binding(isActivePath));
        view.SetValue(DeferredView.TemplateProperty, new DataTemplate(loadTemplate));
        return view;
    }

    /// <summary>
    /// Runs the TrExtension markup extension from code by calling ProvideValue directly, which
    /// returns the binding XAML would produce for the key.
    /// </summary>
    private static BindingBase Tr(string key) =>
        ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null!);

    /// <summary>
    /// Looks in the view's own resources first, then the application's. A key defined in both
    /// returns the view's value.
    /// </summary>
    private object Res(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current is { } app && app.Resources.TryGetValue(key, out value))
            return value;
        throw new KeyNotFoundException($"Resource '{key}' was not found.");
    }
}
