/*
 * Builds the edit-profile dialog in code. It returns a scrim grid holding a dismiss button and a
 * bordered surface. The surface holds a three-row grid: a fixed header with a localized title, a
 * scrolling body with first-name and last-name entries bound two-way to the profile edit fields, a
 * read-only username and an error banner, and a fixed footer with cancel and save buttons. Styles
 * and converters are looked up by key, first in the view's resources and then in the
 * application's. Command and enabled bindings come from binding helpers on the partial class.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings
{
    public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
    {
        /// <summary>
        /// Each call builds a new, independent element tree. The returned scrim is its root.
        /// </summary>
        private Grid CreateEditProfileDialog()
        {
            // View resources win over application resources with the same key. When neither has
            // the key, or Application.Current is null, null comes back. The "as Style" casts then
            // leave the default style, and the IValueConverter casts give a binding with no
            // converter.
            object Resource(string key)
            {
                if (Resources != null && Resources.TryGetValue(key, out var value))
                    return value;
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }

            // Gets the binding a TrExtension produces for a localization key by calling
            // ProvideValue directly with a null service provider instead of going through XAML.
            BindingBase Tr(string key) =>
                ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);

            var scrim = new Grid { Style = Resource("DialogScrim") as Style };

            // The dismiss button is added to the scrim before the surface, so it sits beneath the
            // surface in z-order and covers only the area around it.
            var dismiss = new Button { Style = Resource("DialogDismiss") as Style };
            scrim.Children.Add(dismiss);

            var surface = new Border
            {
                Style = Resource("OfferDialogSurface") as Style,
                MaximumHeightRequest = 640d
            };

            // The header and footer rows are Auto, so they keep their natural height. The Star row
            // gives the scroll view the remaining space within the surface's 640 maximum height.
            var layout = new FitContentGrid
            {
                RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto)),
                RowSpacing = 0d
            };

            // Header
            var headerStack = new VerticalStackLayout { Spacing = 0d };
            Grid.SetRow(headerStack, 0);

            var header = new Grid { Style = Resource("ModalHeader") as Style };
            var title = new Label();
            title.SetBinding(Label.TextProperty, Tr("profile.editProfile"));
            title.Style = Resource("ConfirmDialogTitle") as Style;
            header.Children.Add(title);
            headerStack.Children.Add(header);

            var headerDivider = new BoxView { HeightRequest = 1d };
            // SetAppTheme chooses the light or dark border resource from the current app theme.
            // The footer divider repeats this.
            headerDivider.SetAppTheme<object>(BoxView.ColorProperty, Resource("LpBorderLight"), Resource("LpBorderDark"));
            headerStack.Children.Add(headerDivider);
            layout.Children.Add(headerStack);

            // Body
            var scroll = new ScrollView();
            Grid.SetRow(scroll, 1);

            var body = new VerticalStackLayout
            {
                Padding = new Thickness(24d, 20d),
                Spacing = 16d
            };

            var firstNameStack = new VerticalStackLayout { Spacing = 6d };
            var firstNameLabel = new Label();
            firstNameLabel.SetBinding(Label.TextProperty, Tr("profile.firstName"));
            firstNameLabel.Style = Resource("SettingsRowTitle") as Style;
            firstNameStack.Children.Add(firstNameLabel);
            var firstNameFrame = new Border { Style = Resource("PayInputFrame") as Style };
            var firstNameEntry = new Entry();
            // TwoWay lets typing write back into Profile.EditFirstName, not just display it. The
            // last-name entry follows the same pattern.
            firstNameEntry.SetBinding(Entry.TextProperty, new Binding("Profile.EditFirstName", BindingMode.TwoWay));
            firstNameEntry.Style = Resource("ModalInputEntry") as Style;
            firstNameFrame.Content = firstNameEntry;
            firstNameStack.Children.Add(firstNameFrame);
            body.Children.Add(firstNameStack);

            var lastNameStack = new VerticalStackLayout { Spacing = 6d };
            var lastNameLabel = new Label();
            lastNameLabel.SetBinding(Label.TextProperty, Tr("profile.lastName"));
            lastNameLabel.Style = Resource("SettingsRowTitle") as Style;
            lastNameStack.Children.Add(lastNameLabel);
            var lastNameFrame = new Border { Style = Resource("PayInputFrame") as Style };
            var lastNameEntry = new Entry();
            lastNameEntry.SetBinding(Entry.TextProperty, new Binding("Profile.EditLastName", BindingMode.TwoWay));
            lastNameEntry.Style = Resource("ModalInputEntry") as Style;
            lastNameFrame.Content = lastNameEntry;
            lastNameStack.Children.Add(lastNameFrame);
            body.Children.Add(lastNameStack);

            var userNameStack = new VerticalStackLayout { Spacing = 6d };
            var userNameLabel = new Label();
            userNameLabel.SetBinding(Label.TextProperty, Tr("profile.username"));
            userNameLabel.Style = Resource("SettingsRowTitle") as Style;
            userNameStack.Children.Add(userNameLabel);
            // The username is shown but cannot be edited. The frame is dimmed to 0.6 opacity, and
            // the entry is read-only and disabled with a default-mode binding.
            var userNameFrame = new Border
            {
                Style = Resource("PayInputFrame") as Style,
                Opacity = 0.6
            };
            var userNameEntry = new Entry();
            userNameEntry.SetBinding(Entry.TextProperty, new Binding("Profile.UserName"));
            userNameEntry.Style = Resource("ModalInputEntry") as Style;
            userNameEntry.IsReadOnly = true;
            userNameEntry.IsEnabled = false;
            userNameFrame.Content = userNameEntry;
            userNameStack.Children.Add(userNameFrame);
            body.Children.Add(userNameStack);

            var errorBanner = new Border { Style = Resource("ModalErrorBanner") as Style };
            // The banner appears only when IsNotNullOrEmptyConverter reports that
            // Profile.EditErrorKey has a value. The same key feeds the label below it.
            errorBanner.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Profile.EditErrorKey", converter: (IValueConverter)Resource("IsNotNullOrEmptyConverter")));
            var errorText = new Label();
            // TrKeyConverter turns the stored error key into display text, so the view model holds
            // a key rather than a translated message.
            errorText.SetBinding(Label.TextProperty,
                new Binding("Profile.EditErrorKey", converter: (IValueConverter)Resource("TrKeyConverter")));
            errorText.Style = Resource("ModalErrorBannerText") as Style;
            errorBanner.Content = errorText;
            body.Children.Add(errorBanner);

            scroll.Content = body;
            layout.Children.Add(scroll);

            // Footer
            var footerStack = new VerticalStackLayout { Spacing = 0d };
            Grid.SetRow(footerStack, 2);

            var footerDivider = new BoxView { HeightRequest = 1d };
            footerDivider.SetAppTheme<object>(BoxView.ColorProperty, Resource("LpBorderLight"), Resource("LpBorderDark"));
            footerStack.Children.Add(footerDivider);

            var footer = new HorizontalStackLayout { Style = Resource("ModalFooter") as Style };

            var cancelButton = new Button();
            cancelButton.SetBinding(Button.TextProperty, Tr("users.modal.cancel"));
            cancelButton.Style = Resource("UiBtnGhost") as Style;
            cancelButton.SetBinding(Button.CommandProperty, CloseEditProfileCommandBinding());
            // InverseBoolConverter flips the saving flag, so cancel is disabled while a save is in
            // progress.
            cancelButton.SetBinding(VisualElement.IsEnabledProperty,
                EditSavingBinding((IValueConverter)Resource("InverseBoolConverter")));
            footer.Children.Add(cancelButton);

            var saveButton = new Button();
            saveButton.SetBinding(Button.TextProperty, Tr("profile.save"));
            saveButton.Style = Resource("UiBtnAction") as Style;
            saveButton.SetBinding(Button.CommandProperty, SaveProfileCommandBinding());
            // Save's enabled state comes from its own binding rather than from the command, so it
            // is governed separately from cancel.
            saveButton.SetBinding(VisualElement.IsEnabledProperty, CanSaveEditBinding());
            footer.Children.Add(saveButton);

            footerStack.Children.Add(footer);
            layout.Children.Add(footerStack);

            surface.Content = layout;
            // The surface is added after the dismiss button, so it is drawn on top and takes taps
            // inside its bounds.
            scrim.Children.Add(surface);
            return scrim;
        }
    }
}
