/*
 * Builds the change-PIN modal for the settings view entirely in code: a scrim grid holding a
 * dismiss button and a bordered surface split into header, scrollable body and footer rows. Every
 * style and colour is resolved by key through LookupResource, and every visible text is a binding
 * made by Translate from a localization key. The entries, error banner and buttons bind to Profile
 * members and commands of the inherited binding context. The view model therefore owns the PIN
 * values, the error key, the saving flag and the save and close behaviour, while this code only
 * wires controls to them.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    /// <summary>
    /// Each call builds a fresh element tree that is not attached to the page here, so its bindings
    /// resolve against whatever binding context it inherits once the caller places it.
    /// </summary>
    private Grid CreateChangePinDialog()
    {
        // A missing key, or a resource that is not a Style, makes the as cast yield null, and the
        // control then keeps its default look; the same holds for every style lookup below.
        Label title = new()
        {
            Style = LookupResource("ConfirmDialogTitle") as Style,
        };
        title.SetBinding(Label.TextProperty, Translate("profile.changePin"));

        BoxView headerDivider = new()
        {
            HeightRequest = 1,
        };
        // The divider colour follows the current app theme, switching between the two border
        // resources without rebuilding the dialog.
        headerDivider.SetAppTheme(BoxView.ColorProperty, LookupResource("LpBorderLight"), LookupResource("LpBorderDark"));

        VerticalStackLayout header = new()
        {
            Spacing = 0,
            Children =
            {
                new Grid
                {
                    Style = LookupResource("ModalHeader") as Style,
                    Children = { title }
                },
                headerDivider
            }
        };
        // Rows 0, 1 and 2 match the three row definitions set on the surface grid further down: an
        // Auto header, a Star body and an Auto footer.
        Grid.SetRow(header, 0);

        Label newPinTitle = new()
        {
            Style = LookupResource("SettingsRowTitle") as Style,
        };
        newPinTitle.SetBinding(Label.TextProperty, Translate("profile.newPin"));

        // MaxLength caps the text at four characters; the numeric keyboard only changes the
        // on-screen keyboard, so any digit check belongs to the view model.
        Entry newPinEntry = new()
        {
            Style = LookupResource("ModalInputEntry") as Style,
            IsPassword = true,
            Keyboard = Keyboard.Numeric,
            MaxLength = 4,
        };
        // TwoWay lets typing update Profile.Pin and lets the view model clear or reset the field
        // by changing that property.
        newPinEntry.SetBinding(Entry.TextProperty, new Binding("Profile.Pin", BindingMode.TwoWay));
        newPinEntry.SetBinding(Entry.PlaceholderProperty, Translate("profile.pinPlaceholder"));

        Label confirmPinTitle = new()
        {
            Style = LookupResource("SettingsRowTitle") as Style,
        };
        confirmPinTitle.SetBinding(Label.TextProperty, Translate("profile.confirmPin"));

        Entry confirmPinEntry = new()
        {
            Style = LookupResource("ModalInputEntry") as Style,
            IsPassword = true,
            Keyboard = Keyboard.Numeric,
            MaxLength = 4,
        };
        confirmPinEntry.SetBinding(Entry.TextProperty, new Binding("Profile.PinConfirm", BindingMode.TwoWay));
        confirmPinEntry.SetBinding(Entry.PlaceholderProperty, Translate("profile.pinPlaceholder"));

        Label errorText = new()
        {
            Style = LookupResource("ModalErrorBannerText") as Style,
        };
        // The view model exposes only a localization key, and the converter turns that key into
        // display text.
        errorText.SetBinding(Label.TextProperty, new Binding("Profile.PinErrorKey", converter: LookupResource("TrKeyConverter") as IValueConverter));

        Border errorBanner = new()
        {
            Style = LookupResource("ModalErrorBanner") as Style,
            Content = errorText,
        };
        // The banner binds to the same key as its text, so it shows only while an error key is
        // present and collapses when the key is null or empty.
        errorBanner.SetBinding(VisualElement.IsVisibleProperty, new Binding("Profile.PinErrorKey", converter: LookupResource("IsNotNullOrEmptyConverter") as IValueConverter));

        // Placed in the Star row, the body scrolls once the surface reaches its 640 maximum
        // height, while the header and footer stay fixed.
        ScrollView body = new()
        {
            Content = new VerticalStackLayout
            {
                Padding = new Thickness(24, 20),
                Spacing = 16,
                Children =
                {
                    new VerticalStackLayout
                    {
                        Spacing = 6,
                        Children =
                        {
                            newPinTitle,
                            new Border
                            {
                                Style = LookupResource("PayInputFrame") as Style,
                                Content = newPinEntry
                            }
                        }
                    },
                    new VerticalStackLayout
                    {
                        Spacing = 6,
                        Children =
                        {
                            confirmPinTitle,
                            new Border
                            {
                                Style = LookupResource("PayInputFrame") as Style,
                                Content = confirmPinEntry
                            }
                        }
                    },
                    errorBanner,
                },
            }
        };
        Grid.SetRow(body, 1);

        BoxView footerDivider = new()
        {
            HeightRequest = 1,
        };
        footerDivider.SetAppTheme(BoxView.ColorProperty, LookupResource("LpBorderLight"), LookupResource("LpBorderDark"));

        Button cancelButton = new()
        {
            Style = LookupResource("UiBtnGhost") as Style,
        };
        cancelButton.SetBinding(Button.TextProperty, Translate("users.modal.cancel"));
        cancelButton.SetBinding(Button.CommandProperty, new Binding("CloseChangePinCommand"));
        // The inverse converter disables Cancel while Profile.PinSaving is true, so the dialog
        // cannot be closed mid-save through this button.
        cancelButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("Profile.PinSaving", converter: LookupResource("InverseBoolConverter") as IValueConverter));

        Button saveButton = new()
        {
            Style = LookupResource("UiBtnAction") as Style,
        };
        saveButton.SetBinding(Button.TextProperty, Translate("profile.save"));
        saveButton.SetBinding(Button.CommandProperty, new Binding("SavePinCommand"));
        saveButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("Profile.CanSavePin"));

        VerticalStackLayout footer = new()
        {
            Spacing = 0,
            Children =
            {
                footerDivider,
                new HorizontalStackLayout
                {
                    Style = LookupResource("ModalFooter") as Style,
                    Children =
                    {
                        cancelButton,
                        saveButton,
                    }
                }
            }
        };
        Grid.SetRow(footer, 2);

        // The scrim grid has no row definitions, so the dismiss button and the surface share one
        // cell; the surface, added later, is drawn above the button.
        Grid grid = new()
        {
            Style = LookupResource("DialogScrim") as Style,
            Children =
            {
                new Button
                {
                    Style = LookupResource("DialogDismiss") as Style,
                },
                new Border
                {
                    Style = LookupResource("OfferDialogSurface") as Style,
                    MaximumHeightRequest = 640,
                    Content = new FitContentGrid
                    {
                        RowDefinitions =
                        {
                            new RowDefinition(GridLength.Auto),
                            new RowDefinition(GridLength.Star),
                            new RowDefinition(GridLength.Auto),
                        },
                        RowSpacing = 0,
                        Children =
                        {
                            header,
                            body,
                            footer
                        }
                    }
                }
            }
        };

        return grid;
    }

    /// <summary>
    /// View-level resources are checked first so local keys win. The == true test also covers a
    /// null Application.Current, and an unknown key returns null.
    /// </summary>
    private object? LookupResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value;

        return null;
    }

    private static BindingBase Translate(string key)
    {
        // ProvideValue receives null as its service provider, and each call returns a new binding
        // for the single target it is set on.
        return ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null!);
    }
}
