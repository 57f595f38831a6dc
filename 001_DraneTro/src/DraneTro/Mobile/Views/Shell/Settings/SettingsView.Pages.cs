namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView
{
    /// <summary>The view's root, as its layout names it.</summary>
    private SettingsView SettingsRoot;

    private View CreateGeneralPage() => CreateGeneralSettingsCards();

    private View CreateUnsentOrdersPage() => CreateOutboxSection();

    private View CreatePrintersPage() => new VerticalStackLayout
    {
        Spacing = 16,
        Children = { CreatePrintersSection(), BuildDiscoveredPrintersList(), BuildVenueAgentSection(), CreateFiscalPrinterSection() },
    };

    private View CreateProfilePage() => BuildProfileSection();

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
        error.SetBinding(Label.TextProperty, PwErrorKeyBinding((IValueConverter)Res("TrKeyConverter")));
        var banner = new Border { Style = (Style)Res("ModalErrorBanner"), Content = error };
        banner.SetBinding(IsVisibleProperty, PwErrorKeyBinding((IValueConverter)Res("IsNotNullOrEmptyConverter")));
        body.Children.Add(banner);

        var cancel = CreateFooterButton("users.modal.cancel", "UiBtnGhost", "CloseChangePasswordCommand", disableWhenBusy: false);
        cancel.SetBinding(IsEnabledProperty, PwSavingBinding((IValueConverter)Res("InverseBoolConverter")));
        var save = CreateFooterButton("profile.save", "UiBtnAction", "SavePasswordCommand", disableWhenBusy: false);
        save.SetBinding(IsEnabledProperty, CanSavePasswordBinding());
        var footer = new HorizontalStackLayout { Style = (Style)Res("ModalFooter"), Children = { cancel, save } };

        return CreateDialog("IsChangePasswordVisible", "profile.changePassword", body, footer);
    }

    private View CreatePasswordField(string titleKey, BindingBase text)
    {
        var title = new Label { Style = (Style)Res("SettingsRowTitle") };
        title.SetBinding(Label.TextProperty, Tr(titleKey));
        var entry = new Entry { IsPassword = true, Style = (Style)Res("ModalInputEntry") };
        entry.SetBinding(Entry.TextProperty, text);
        return new VerticalStackLayout
        {
            Spacing = 6,
            Children = { title, new Border { Style = (Style)Res("PayInputFrame"), Content = entry } },
        };
    }
}
