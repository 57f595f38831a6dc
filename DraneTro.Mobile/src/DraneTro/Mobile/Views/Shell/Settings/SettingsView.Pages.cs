using DraneTro.Mobile.ViewModels.Shell.Settings;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView
{
    /// <summary>The view's root, as its layout names it.</summary>
    private SettingsView SettingsRoot;

    private View CreateGeneralPage() => CreateGeneralSettingsCards();

    private View CreateUnsentOrdersPage() => CreateOutboxSection();

    /// <summary>
    /// Sections stack in this order, 16 units apart.
    /// </summary>
    private View CreatePrintersPage() => new VerticalStackLayout
    {
        Spacing = 16,
        Children =
        {
            CreatePrintingSwitches(), CreatePrintersSection(), CreatePrinterScanSection(), BuildDiscoveredPrintersList(),
            BuildVenueAgentSection(), CreateFiscalPrinterSection(),
        },
    };

    /// <summary>
    /// Printing from this device, the warning while it has no printer, and the documents it prints, offered while
    /// printing can be configured.
    /// </summary>
    private View CreatePrintingSwitches()
    {
        // The hint keeps 16 units on each side and 12 below.
        var noPrinters = CreateHintLabel(new Thickness(16, 0, 16, 12));
        noPrinters.SetBinding(Label.TextProperty, Tr("mobile.settings.printing.noPrinters"));
        noPrinters.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsNoPrinterWarningVisible)));
        var documents = new VerticalStackLayout
        {
            Children =
            {
                CreateToggleRow("mobile.settings.printing.kitchen.title", "mobile.settings.printing.kitchen.hint", nameof(SettingsViewModel.IsKitchenPrintEnabled)),
                CreateToggleRow("mobile.settings.printing.precheck.title", "mobile.settings.printing.precheck.hint", nameof(SettingsViewModel.IsPreCheckPrintEnabled)),
                CreateToggleRow("mobile.settings.printing.fiscal.title", "mobile.settings.printing.fiscal.hint", nameof(SettingsViewModel.IsFiscalPrintEnabled)),
            },
        };
        // Only the document toggles depend on IsPrintingConfigurable; the printing toggle and the
        // no-printer warning show regardless.
        documents.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsPrintingConfigurable)));
        return new VerticalStackLayout
        {
            Children =
            {
                CreateToggleRow("mobile.settings.printing.enabled.title", "mobile.settings.printing.enabled.hint", nameof(SettingsViewModel.IsAutonomousPrintEnabled)),
                noPrinters, documents,
            },
        };
    }

    private View CreateProfilePage() => new VerticalStackLayout
    {
        Spacing = 16,
        Children = { BuildProfileSection(), CreateProfileDetails(), CreateAboutSection(), CreateOfflineSessionRow() },
    };

    /// <summary>
    /// Under the name: the last name and staff number, then, while the details are open, the edit button, the login,
    /// e-mail and role, and the buttons that change the password and the PIN.
    /// </summary>
    private View CreateProfileDetails()
    {
        // The direct cast throws when a resource is something other than a Style.
        var lastName = new Label { Style = (Style)Res("SettingsRowTitle") };
        lastName.SetBinding(Label.TextProperty, CreateProfileLastNameBinding());
        var staffId = new Label { Style = (Style)Res("SettingsRowHint") };
        staffId.SetBinding(Label.TextProperty, CreateProfileStaffIdBinding());
        var edit = CreateButton("profile.editProfile", "ActionChip", CreateOpenEditProfileCommandBinding());
        // The edit button, divider and details each take their own binding to the open state, so
        // they show and hide together while the name row stays.
        edit.SetBinding(IsVisibleProperty, CreateIsProfileDetailsOpenBinding1());
        var divider = CreateDivider();
        divider.SetBinding(IsVisibleProperty, CreateIsProfileDetailsOpenBinding2());
        var details = new VerticalStackLayout
        {
            Spacing = 8,
            Children =
            {
                CreateValueRow("profile.username", CreateProfileUserNameBinding()),
                CreateValueRow("signup.email", CreateProfileEmailBinding()),
                CreateValueRow("profile.role", CreateProfileRoleNameBinding()),
                CreateButton("profile.changePassword", "ActionChip", CreateOpenChangePasswordCommandBinding()),
                CreateButton("profile.changePin", "ActionChip", CreateOpenChangePinCommandBinding()),
            },
        };
        details.SetBinding(IsVisibleProperty, CreateIsProfileDetailsOpenBinding3());
        return new VerticalStackLayout
        {
            Spacing = 8,
            Children = { new HorizontalStackLayout { Spacing = 8, Children = { lastName, staffId } }, edit, divider, details },
        };
    }

    /// <summary>Who is signed in, to which organization, and this app, device and server.</summary>
    private View CreateAboutSection()
    {
        var user = new Label { Style = (Style)Res("SettingsRowTitle") };
        user.SetBinding(Label.TextProperty, CreateUserNameBinding());
        var about = new VerticalStackLayout
        {
            Spacing = 8,
            Children =
            {
                user,
                CreateValueRow("login.organization", CreateOrganizationSlugBinding()),
                CreateValueRow("mobile.settings.about.version", CreateAppVersionBinding()),
                CreateValueRow("mobile.settings.about.device", CreateDeviceIdBinding()),
                CreateValueRow("mobile.settings.about.server", CreateServerUrlBinding()),
            },
        };
        // The whole block is hidden unless the profile-page binding is true.
        about.SetBinding(IsVisibleProperty, CreateIsProfilePageBinding());
        return about;
    }

    /// <summary>Until when this device may sign in offline, with the button that asks to forget it.</summary>
    private View CreateOfflineSessionRow()
    {
        var summary = new Label { Style = (Style)Res("SettingsRowHint") };
        summary.SetBinding(Label.TextProperty, new Binding(nameof(SettingsViewModel.OfflineSessionSummary)));
        var row = new VerticalStackLayout
        {
            Spacing = 8,
            Children = { summary, CreateButton("mobile.settings.forget.action", "ActionChip", new Binding(nameof(SettingsViewModel.ShowForgetConfirmCommand))) },
        };
        // With no offline session the row is hidden, and the forget button goes with it.
        row.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.HasOfflineSession)));
        return row;
    }

    /// <summary>A title with its value beside it.</summary>
    private View CreateValueRow(string titleKey, BindingBase value)
    {
        var title = new Label { Style = (Style)Res("SettingsRowTitle") };
        title.SetBinding(Label.TextProperty, Tr(titleKey));
        var shown = new Label { Style = (Style)Res("SettingsValue") };
        shown.SetBinding(Label.TextProperty, value);
        Grid.SetColumn(shown, 1);
        // The title takes the free width and the value only its own width at the right, 12 units
        // apart.
        return new Grid { ColumnSpacing = 12, ColumnDefinitions = { new(GridLength.Star), new(GridLength.Auto) }, Children = { title, shown } };
    }

    private Button CreateButton(string textKey, string styleKey, BindingBase command)
    {
        // Start alignment keeps the button at its text's width instead of stretching across the
        // row.
        var button = new Button { Style = (Style)Res(styleKey), HorizontalOptions = LayoutOptions.Start };
        button.SetBinding(Button.TextProperty, Tr(textKey));
        button.SetBinding(Button.CommandProperty, command);
        return button;
    }

    /// <summary>
    /// Current, new and confirmed password, the error the profile reports, and cancel/save; cancel
    /// waits while a save is running and save waits until the profile can save.
    /// </summary>
    private View CreateChangePasswordDialog()
    {
        var body = new VerticalStackLayout { Padding = new Thickness(24, 20), Spacing = 16 };
        body.Children.Add(CreatePasswordField("profile.currentPassword", CurrentPwBinding(BindingMode.TwoWay)));
        body.Children.Add(CreatePasswordField("profile.newPassword", NewPwBinding(BindingMode.TwoWay)));
        body.Children.Add(CreatePasswordField("profile.confirmPassword", ConfirmPwBinding(BindingMode.TwoWay)));

        var error = new Label { Style = (Style)Res("ModalErrorBannerText") };
        // One error key feeds two bindings. TrKeyConverter turns it into the banner's text, and
        // IsNotNullOrEmptyConverter shows the banner only when the key is non-empty.
        error.SetBinding(Label.TextProperty, PwErrorKeyBinding((IValueConverter)Res("TrKeyConverter")));
        var banner = new Border { Style = (Style)Res("ModalErrorBanner"), Content = error };
        banner.SetBinding(IsVisibleProperty, PwErrorKeyBinding((IValueConverter)Res("IsNotNullOrEmptyConverter")));
        body.Children.Add(banner);

        var cancel = CreateButton("users.modal.cancel", "UiBtnGhost", CloseChangePasswordCommandBinding());
        // Cancel is disabled while a save is running, through the inverse of the saving flag.
        cancel.SetBinding(IsEnabledProperty, PwSavingBinding((IValueConverter)Res("InverseBoolConverter")));
        var save = CreateButton("profile.save", "UiBtnAction", SavePasswordCommandBinding());
        // Save stays disabled until the profile reports it can save.
        save.SetBinding(IsEnabledProperty, CanSavePasswordBinding());
        var footer = new HorizontalStackLayout { Style = (Style)Res("ModalFooter"), Children = { cancel, save } };

        // The visibility property is named by a plain string, so a rename on the view model is not
        // caught at compile time.
        return CreateDialog("IsChangePasswordVisible", "profile.changePassword", body, footer);
    }

    private View CreatePasswordField(string titleKey, BindingBase text)
    {
        var title = new Label { Style = (Style)Res("SettingsRowTitle") };
        title.SetBinding(Label.TextProperty, Tr(titleKey));
        // IsPassword masks the typed characters.
        var entry = new Entry { IsPassword = true, Style = (Style)Res("ModalInputEntry") };
        entry.SetBinding(Entry.TextProperty, text);
        return new VerticalStackLayout
        {
            Spacing = 6,
            Children = { title, new Border { Style = (Style)Res("PayInputFrame"), Content = entry } },
        };
    }
}
