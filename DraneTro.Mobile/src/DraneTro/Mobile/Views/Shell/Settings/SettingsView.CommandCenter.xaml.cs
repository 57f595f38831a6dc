/*
 * Builds part of the settings screen in code and drives a developer command popup. The
 * offline-session and profile section is assembled from controls whose text, commands, enabled
 * state and visibility are bound to the view model by property name. The popup is opened by a
 * button click, animates its card and command buttons in, and runs commands through
 * RunDevCommandAsync. That method requires step-up authorization first, records each outcome on
 * the view model, then closes the popup.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    /// <summary>
    /// Kept only to pass to the step-up authorization check in RunDevCommandAsync.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;

    public SettingsView(SettingsViewModel viewModel, IServiceProvider serviceProvider) : base(viewModel)
    {
        _serviceProvider = serviceProvider;
        InitializeComponent();
        // Set after InitializeComponent, because the named button exists only once the markup has
        // loaded.
        CommandCenterButton.Text = "Command Center";
    }

    /// <summary>
    /// Returns three stacked groups: offline session, forget confirmation, and profile editing.
    /// Each group is shown or hidden by its own view-model flag. The bindings carry no source, so
    /// they resolve against whatever binding context the returned view inherits.
    /// </summary>
    private View BuildOfflineSessionAndProfileSection()
    {
        // One converter instance of each kind is shared by every binding below that uses it.
        var invertedBool = new InvertedBoolConverter();
        var hasText = new IsStringNotNullOrEmptyConverter();

        var offlineSummary = new Label();
        offlineSummary.SetBinding(Label.TextProperty, nameof(SettingsViewModel.OfflineSessionSummary));

        var forgetButton = new Button();
        // The forget button is enabled only while an offline session exists, and is visible only
        // on the profile page.
        forgetButton.SetBinding(VisualElement.IsEnabledProperty, nameof(SettingsViewModel.HasOfflineSession));
        forgetButton.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsProfilePage));
        forgetButton.SetBinding(Button.CommandProperty, nameof(SettingsViewModel.ShowForgetConfirmCommand));

        var offlineSection = new VerticalStackLayout { Children = { offlineSummary, forgetButton } };
        offlineSection.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsProfilePage));

        var cancelForgetButton = new Button();
        cancelForgetButton.SetBinding(Button.CommandProperty, nameof(SettingsViewModel.CancelForgetCommand));
        // The inverted IsBusy value disables cancel and confirm while the view model reports busy.
        cancelForgetButton.SetBinding(VisualElement.IsEnabledProperty,
            new Binding(nameof(SettingsViewModel.IsBusy), converter: invertedBool));

        var confirmForgetButton = new Button();
        confirmForgetButton.SetBinding(Button.CommandProperty, nameof(SettingsViewModel.ConfirmForgetCommand));
        confirmForgetButton.SetBinding(VisualElement.IsEnabledProperty,
            new Binding(nameof(SettingsViewModel.IsBusy), converter: invertedBool));

        var forgetConfirm = new VerticalStackLayout { Children = { cancelForgetButton, confirmForgetButton } };
        forgetConfirm.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsForgetConfirmVisible));

        var firstNameEntry = new Entry();
        firstNameEntry.SetBinding(Entry.TextProperty, "Profile.EditFirstName", BindingMode.TwoWay);

        var lastNameEntry = new Entry();
        lastNameEntry.SetBinding(Entry.TextProperty, "Profile.EditLastName", BindingMode.TwoWay);

        var userNameLabel = new Label();
        userNameLabel.SetBinding(Label.TextProperty, "Profile.UserName");

        var errorLabel = new Label();
        // The label and its border use the same non-empty check, so both hide when EditErrorKey is
        // null or empty.
        errorLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("Profile.EditErrorKey", converter: hasText));

        var errorBorder = new Border { Content = errorLabel };
        errorBorder.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("Profile.EditErrorKey", converter: hasText));

        var editProfile = new VerticalStackLayout
        {
            Children = { firstNameEntry, lastNameEntry, userNameLabel, errorBorder }
        };
        editProfile.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsEditProfileVisible));

        return new VerticalStackLayout { Children = { offlineSection, forgetConfirm, editProfile } };
    }

    private async void CommandCenterButton_Clicked(object sender, EventArgs e)
    {
        // The popup gets the view model as its binding context before it is shown.
        DevCommandPopup.BindingContext = ViewModel;
        DevCommandPopup.IsVisible = true;
        DevCommandCard.IsVisible = true;

        var commandButtons = new[] { ClearCacheButton, ClearStorageButton, GetTokensButton, CopyTokensButton };
        // Each button is detached from its current layout before being added to the row, so
        // reopening the popup rebuilds the row without duplicates.
        DevCommandButtonRow.Children.Clear();
        foreach (var button in commandButtons)
        {
            // Buttons start transparent so the loop at the end can fade them in.
            button.Opacity = 0;
            (button.Parent as Layout)?.Children.Remove(button);
            DevCommandButtonRow.Children.Add(button);
        }

        // Hold for render, then animate in
        await Task.Delay(50);
        // Shade fade, card fade and card scale run together. The four buttons then fade in one
        // after another, 80 ms each, about 320 ms in total.
        await Task.WhenAll(
            DevCommandShade.FadeToAsync(1, 200),
            DevCommandCard.FadeToAsync(1, 200),
            DevCommandCard.ScaleToAsync(1.0, 220, Easing.CubicOut)
        );
        foreach (var button in commandButtons)
            await button.FadeToAsync(1, 80);
    }

    private async void CloseDevCommandPopup()
    {
        // The shade fades before the card, 120 ms each. The popup is hidden only after both fades
        // finish.
        await DevCommandShade.FadeToAsync(0, 120);
        await DevCommandCard.FadeToAsync(0, 120);
        DevCommandPopup.IsVisible = false;
    }

    /// <summary>
    /// If authorization is refused, the popup closes and work never runs. Otherwise the card hides,
    /// work runs, and the result is recorded. On success the detail stays visible for 2.5 seconds
    /// before closing.
    /// </summary>
    private async Task RunDevCommandAsync(Func<Task> work, string successDetail)
    {
        if (!await VaultSession.StepUpAuthorizeAsync(
            "Step up to run a dev command", "Authenticate", "Cancel", _serviceProvider))
        {
            CloseDevCommandPopup();
            return;
        }

        // Hide the card while working.
        DevCommandCard.IsVisible = false;
        DevCommandResultText.Text = "";
        try
        {
            await work();
        }
        catch (Exception ex)
        {
            // A failure records the exception message and closes the popup without setting the
            // result text.
            ViewModel.AddDevCommandResult(false, ex.Message);
            CloseDevCommandPopup();
            return;
        }
        ViewModel.AddDevCommandResult(true, successDetail);
        DevCommandResultText.Text = successDetail;

        // Hold the result banner so it's visible.
        await Task.Delay(2500);
        CloseDevCommandPopup();
    }
}
