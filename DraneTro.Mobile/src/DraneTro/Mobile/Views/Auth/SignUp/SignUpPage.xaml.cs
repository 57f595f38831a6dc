/*
 * Builds the whole sign-up screen in code: a grid that layers an auth header over a scroll view,
 * which holds one card with a progress header, an organization step, an account step, a success
 * step and a footer. Which step shows depends only on bindings to IsOrganizationStep,
 * IsAccountStep and IsSuccessStep, and the progress header and footer both follow ShowProgress.
 * All text comes from Tr translation bindings, and styles come from LookupResource. The small
 * helper methods build the repeated pieces: labels, link buttons, status rows, status messages and
 * spinners. Field checks reach the screen through status objects, whose Text, IsVisible, IsError
 * and IsSuccess drive the message labels and the state of each entry.
 */
#pragma warning disable

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.Views.Base;
using AuthHeader = DraneTro.Mobile.Controls.AuthHeader.AuthHeader;
using ButtonView = DraneTro.Mobile.Controls.ButtonView.ButtonView;
using EntryView = DraneTro.Mobile.Controls.EntryView.EntryView;
using SelectDropdown = DraneTro.Mobile.Controls.SelectDropdown.SelectDropdown;
using TintedImage = DraneTro.Mobile.Controls.TintedImage.TintedImage;
using ToggleSwitch = DraneTro.Mobile.Controls.ToggleSwitch.ToggleSwitch;

namespace DraneTro.Mobile.Views.Auth.SignUp
{
    public partial class SignUpPage : BasePage<SignUpHostViewModel>, ISignUpPage, IBasePage, System.IDisposable
    {
        /// <summary>
        /// Registered under the same name in the page's name scope and assigned before any other
        /// control is built.
        /// </summary>
        private ScrollView FormScroll;

        /// <summary>
        /// Promises the compiler that FormScroll is non-null on return; the method assigns it
        /// before building the rest.
        /// </summary>
        [MemberNotNull("FormScroll")]
        private void InitializeComponent()
        {
            var nameScope = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);

            var root = new Grid();
            var formScroll = new ScrollView();
            nameScope.RegisterName("FormScroll", formScroll);
            if (formScroll.StyleId == null)
                formScroll.StyleId = "FormScroll";
            FormScroll = formScroll;

            Style = (Style)LookupResource("AuthPage");
            formScroll.Style = (Style)LookupResource("AuthHeaderBody");
            formScroll.Padding = new Thickness(16);

            var card = new Border
            {
                Style = (Style)LookupResource("AuthCard"),
                MaximumWidthRequest = 480,
                VerticalOptions = LayoutOptions.Center
            };
            var content = new VerticalStackLayout { Spacing = 8 };

            // Progress
            var progress = new VerticalStackLayout { Spacing = 6, Margin = new Thickness(0, 0, 0, 12) };
            progress.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowProgress"));

            var progressBar = new ProgressBar { Style = (Style)LookupResource("SignupProgress") };
            progressBar.SetBinding(ProgressBar.ProgressProperty, new Binding("Progress"));
            progress.Children.Add(progressBar);

            var steps = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                Padding = new Thickness(0, 0, 2, 0)
            };

            var organizationStepLabel = CreateTranslatedLabel("signup.step.organization", "SignupStepLabelActive");
            Grid.SetColumn(organizationStepLabel, 0);
            steps.Children.Add(organizationStepLabel);

            var accountStepLabel = CreateTranslatedLabel("signup.step.account", "SignupStepLabel");
            Grid.SetColumn(accountStepLabel, 1);
            accountStepLabel.HorizontalTextAlignment = TextAlignment.End;
            accountStepLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAccountStepReached", converter: (IValueConverter)LookupResource("InverseBoolConverter")));
            steps.Children.Add(accountStepLabel);

            var accountStepActiveLabel = CreateTranslatedLabel("signup.step.account", "SignupStepLabelActive");
            Grid.SetColumn(accountStepActiveLabel, 1);
            accountStepActiveLabel.HorizontalTextAlignment = TextAlignment.End;
            accountStepActiveLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAccountStepReached"));
            steps.Children.Add(accountStepActiveLabel);

            progress.Children.Add(steps);
            content.Children.Add(progress);

            // Organization step
            var organizationGroup = new VerticalStackLayout { Spacing = 8 };
            organizationGroup.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOrganizationStep"));

            organizationGroup.Children.Add(CreateTranslatedLabel("signup.organization.title", "CardTitle"));

            var organizationDescription = CreateTranslatedLabel("signup.organization.desc", "CardSubtitle");
            organizationDescription.Margin = new Thickness(0, 0, 0, 12);
            organizationGroup.Children.Add(organizationDescription);

            organizationGroup.Children.Add(CreateTranslatedLabel("signup.orgName", "FormLabel"));

            var organizationNameEntry = new EntryView();
            organizationNameEntry.SetValue(EntryView.IconProperty, ImageSource.FromFile("org_icon.png"));
            organizationNameEntry.SetBinding(EntryView.TextProperty, new Binding("Form.OrganizationName", BindingMode.TwoWay));
            organizationNameEntry.SetBinding(EntryView.PlaceholderProperty, Tr("signup.orgNamePlaceholder"));
            organizationGroup.Children.Add(organizationNameEntry);

            var organizationUrlLabel = CreateTranslatedLabel("signup.orgUrl", "FormLabel");
            organizationUrlLabel.Margin = new Thickness(0, 8, 0, 0);
            organizationGroup.Children.Add(organizationUrlLabel);

            var organizationSlugEntry = new EntryView();
            organizationSlugEntry.SetValue(EntryView.IconProperty, ImageSource.FromFile("globe_icon.png"));
            organizationSlugEntry.SetBinding(EntryView.TextProperty, new Binding("Form.OrganizationSlug", BindingMode.TwoWay));
            organizationSlugEntry.SetBinding(EntryView.PlaceholderProperty, Tr("signup.orgUrlPlaceholder"));
            organizationSlugEntry.SetValue(EntryView.KeyboardProperty, Keyboard.Url);
            organizationSlugEntry.SetBinding(EntryView.UnfocusedCommandProperty, new Binding("SlugUnfocusedCommand"));
            organizationSlugEntry.SetBinding(EntryView.HasErrorProperty, new Binding("SlugStatus.IsError"));
            organizationSlugEntry.SetBinding(EntryView.IsSuccessProperty, new Binding("SlugStatus.IsSuccess"));
            organizationGroup.Children.Add(organizationSlugEntry);

            var slugStatusRow = CreateStatusRow();
            var slugStatusLabel = new Label { Style = (Style)LookupResource("SignupFieldMessage") };
            slugStatusLabel.SetBinding(BindableObject.BindingContextProperty, new Binding("SlugStatus"));
            slugStatusLabel.SetBinding(Label.TextProperty, new Binding("Text"));
            slugStatusRow.Children.Add(slugStatusLabel);
            slugStatusRow.Children.Add(CreateCheckingIndicator("Form.IsCheckingSlug"));
            organizationGroup.Children.Add(slugStatusRow);

            var countryLabel = CreateTranslatedLabel("signup.country", "FormLabel");
            countryLabel.Margin = new Thickness(0, 8, 0, 0);
            organizationGroup.Children.Add(countryLabel);

            var countryDropdown = new SelectDropdown();
            countryDropdown.SetBinding(SelectDropdown.ItemsSourceProperty, new Binding("CountryOptions"));
            countryDropdown.SetValue(SelectDropdown.DisplayMemberPathProperty, "Label");
            countryDropdown.SetBinding(SelectDropdown.SelectedItemProperty, new Binding("SelectedCountry"));
            organizationGroup.Children.Add(countryDropdown);

            var demoInset = new Border
            {
                Style = (Style)LookupResource("SignupInset"),
                Margin = new Thickness(0, 12, 0, 0)
            };
            var demoGroup = new VerticalStackLayout { Spacing = 10 };

            var seedDemoRow = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 12
            };
            var seedDemoText = new VerticalStackLayout { Spacing = 2 };
            seedDemoText.Children.Add(CreateTranslatedLabel("signup.seedDemo.label", "FormLabel"));
            seedDemoText.Children.Add(CreateTranslatedLabel("signup.seedDemo.desc", "SignupFieldHelp"));
            seedDemoRow.Children.Add(seedDemoText);

            var seedDemoSwitch = new ToggleSwitch { VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(seedDemoSwitch, 1);
            seedDemoSwitch.SetBinding(ToggleSwitch.IsToggledProperty, new Binding("Form.SeedDemoData"));
            seedDemoRow.Children.Add(seedDemoSwitch);
            demoGroup.Children.Add(seedDemoRow);

            var demoPresetGroup = new VerticalStackLayout { Spacing = 6 };
            demoPresetGroup.SetBinding(VisualElement.IsVisibleProperty, new Binding("Form.SeedDemoData"));
            demoPresetGroup.Children.Add(CreateTranslatedLabel("signup.demoType.label", "FormLabel"));

            var demoPresetDropdown = new SelectDropdown();
            demoPresetDropdown.SetBinding(SelectDropdown.ItemsSourceProperty, new Binding("DemoPresetOptions"));
            demoPresetDropdown.SetValue(SelectDropdown.DisplayMemberPathProperty, "Label");
            demoPresetDropdown.SetBinding(SelectDropdown.SelectedItemProperty, new Binding("SelectedDemoPreset"));
            demoPresetGroup.Children.Add(demoPresetDropdown);

            demoPresetGroup.Children.Add(CreateTranslatedLabel("signup.demoType.help", "SignupFieldHelp"));
            demoGroup.Children.Add(demoPresetGroup);

            demoInset.Content = demoGroup;
            organizationGroup.Children.Add(demoInset);

            // Terms and privacy
            var termsRow = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 4,
                Margin = new Thickness(0, 12, 0, 0)
            };
            var termsCheckBox = new CheckBox { Style = (Style)LookupResource("SignupCheckBox") };
            termsCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("Form.TermsAccepted", BindingMode.TwoWay));
            termsRow.Children.Add(termsCheckBox);

            var termsLabel = new Label { VerticalOptions = LayoutOptions.Center, Style = (Style)LookupResource("SignupFieldHelp") };
            Grid.SetColumn(termsLabel, 1);
            termsLabel.SetBinding(Label.TextProperty, new Binding("TermsSentence"));
            termsRow.Children.Add(termsLabel);
            organizationGroup.Children.Add(termsRow);

            var termsLinks = new HorizontalStackLayout { HorizontalOptions = LayoutOptions.Center, Spacing = 4 };
            termsLinks.Children.Add(CreateLinkButton("signup.terms.link", "OpenTermsCommand"));
            termsLinks.Children.Add(CreateLinkButton("signup.terms.privacy", "OpenPrivacyCommand"));
            organizationGroup.Children.Add(termsLinks);

            var nextButton = new ButtonView { Margin = new Thickness(0, 8, 0, 0) };
            nextButton.SetBinding(ButtonView.TextProperty, Tr("signup.next"));
            nextButton.SetBinding(ButtonView.CommandProperty, new Binding("NextCommand"));
            organizationGroup.Children.Add(nextButton);

            organizationGroup.Children.Add(CreateLinkButton("signup.back", "BackCommand"));
            content.Children.Add(organizationGroup);

            // Account step
            var accountGroup = new VerticalStackLayout { Spacing = 8 };
            accountGroup.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAccountStep"));

            accountGroup.Children.Add(CreateTranslatedLabel("signup.account.title", "CardTitle"));

            var accountDescription = CreateTranslatedLabel("signup.account.desc", "CardSubtitle");
            accountDescription.Margin = new Thickness(0, 0, 0, 12);
            accountGroup.Children.Add(accountDescription);

            accountGroup.Children.Add(CreateTranslatedLabel("signup.username", "FormLabel"));

            var userNameEntry = new EntryView();
            userNameEntry.SetValue(EntryView.IconProperty, ImageSource.FromFile("user_icon.png"));
            userNameEntry.SetBinding(EntryView.TextProperty, new Binding("Form.UserName", BindingMode.TwoWay));
            userNameEntry.SetBinding(EntryView.PlaceholderProperty, Tr("signup.usernamePlaceholder"));
            userNameEntry.SetBinding(EntryView.UnfocusedCommandProperty, new Binding("UserNameUnfocusedCommand"));
            userNameEntry.SetBinding(EntryView.HasErrorProperty, new Binding("UserNameStatus.IsError"));
            userNameEntry.SetBinding(EntryView.IsSuccessProperty, new Binding("UserNameStatus.IsSuccess"));
            accountGroup.Children.Add(userNameEntry);

            accountGroup.Children.Add(CreateTranslatedLabel("common.usernameRule", "SignupFieldHelp"));

            var userNameStatusRow = CreateStatusRow();
            userNameStatusRow.Children.Add(CreateStatusLabel("UserNameStatus"));
            userNameStatusRow.Children.Add(CreateCheckingIndicator("Form.IsCheckingUserName"));
            accountGroup.Children.Add(userNameStatusRow);

            var firstNameLabel = CreateTranslatedLabel("signup.firstName", "FormLabel");
            firstNameLabel.Margin = new Thickness(0, 8, 0, 0);
            accountGroup.Children.Add(firstNameLabel);

            var firstNameEntry = new EntryView();
            firstNameEntry.SetBinding(EntryView.TextProperty, new Binding("Form.FirstName", BindingMode.TwoWay));
            accountGroup.Children.Add(firstNameEntry);

            var lastNameLabel = CreateTranslatedLabel("signup.lastName", "FormLabel");
            lastNameLabel.Margin = new Thickness(0, 8, 0, 0);
            accountGroup.Children.Add(lastNameLabel);

            var lastNameEntry = new EntryView();
            lastNameEntry.SetBinding(EntryView.TextProperty, new Binding("Form.LastName", BindingMode.TwoWay));
            accountGroup.Children.Add(lastNameEntry);

            var emailLabel = CreateTranslatedLabel("signup.email", "FormLabel");
            emailLabel.Margin = new Thickness(0, 8, 0, 0);
            accountGroup.Children.Add(emailLabel);

            var emailEntry = new EntryView();
            emailEntry.SetValue(EntryView.IconProperty, ImageSource.FromFile("mail_icon.png"));
            emailEntry.SetBinding(EntryView.TextProperty, new Binding("Form.Email", BindingMode.TwoWay));
            emailEntry.SetBinding(EntryView.PlaceholderProperty, Tr("signup.emailPlaceholder"));
            emailEntry.SetValue(EntryView.KeyboardProperty, Keyboard.Email);
            emailEntry.SetBinding(EntryView.UnfocusedCommandProperty, new Binding("EmailUnfocusedCommand"));
            emailEntry.SetBinding(EntryView.HasErrorProperty, new Binding("EmailStatus.IsError"));
            emailEntry.SetBinding(EntryView.IsSuccessProperty, new Binding("EmailStatus.IsSuccess"));
            accountGroup.Children.Add(emailEntry);

            var emailStatusRow = CreateStatusRow();
            emailStatusRow.Children.Add(CreateStatusLabel("EmailStatus"));
            emailStatusRow.Children.Add(CreateCheckingIndicator("Form.IsCheckingEmail"));
            accountGroup.Children.Add(emailStatusRow);

            var passwordLabel = CreateTranslatedLabel("signup.password", "FormLabel");
            passwordLabel.Margin = new Thickness(0, 8, 0, 0);
            accountGroup.Children.Add(passwordLabel);

            var passwordEntry = new EntryView();
            passwordEntry.SetValue(EntryView.IconProperty, ImageSource.FromFile("key_icon.png"));
            passwordEntry.SetBinding(EntryView.TextProperty, new Binding("Form.Password", BindingMode.TwoWay));
            passwordEntry.SetValue(EntryView.IsPasswordProperty, true);
            accountGroup.Children.Add(passwordEntry);

            var confirmPasswordLabel = CreateTranslatedLabel("signup.confirmPassword", "FormLabel");
            confirmPasswordLabel.Margin = new Thickness(0, 8, 0, 0);
            accountGroup.Children.Add(confirmPasswordLabel);

            var confirmPasswordEntry = new EntryView();
            confirmPasswordEntry.SetValue(EntryView.IconProperty, ImageSource.FromFile("key_icon.png"));
            confirmPasswordEntry.SetBinding(EntryView.TextProperty, new Binding("Form.ConfirmPassword", BindingMode.TwoWay));
            confirmPasswordEntry.SetValue(EntryView.IsPasswordProperty, true);
            confirmPasswordEntry.SetBinding(EntryView.HasErrorProperty, new Binding("ConfirmPasswordStatus.IsError"));
            confirmPasswordEntry.SetBinding(EntryView.IsSuccessProperty, new Binding("ConfirmPasswordIsSuccess"));
            accountGroup.Children.Add(confirmPasswordEntry);

            accountGroup.Children.Add(CreateStatusLabel("ConfirmPasswordStatus"));

            // Captcha
            var captchaInset = new Border
            {
                Style = (Style)LookupResource("SignupInset"),
                Margin = new Thickness(0, 12, 0, 0)
            };
            var captchaGroup = new VerticalStackLayout { Spacing = 8 };
            captchaGroup.Children.Add(CreateTranslatedLabel("signup.captcha.label", "SignupFieldHelp"));

            var captchaRow = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 12
            };
            var captchaQuestion = new Label { Style = (Style)LookupResource("SignupCaptchaQuestion") };
            captchaQuestion.SetBinding(Label.TextProperty, new Binding("CaptchaPrompt"));
            captchaRow.Children.Add(captchaQuestion);

            var captchaEntry = new EntryView();
            Grid.SetColumn(captchaEntry, 1);
            captchaEntry.SetBinding(EntryView.TextProperty, new Binding("Form.CaptchaAnswer", BindingMode.TwoWay));
            captchaEntry.SetBinding(EntryView.PlaceholderProperty, Tr("signup.captcha.placeholder"));
            captchaEntry.SetValue(EntryView.KeyboardProperty, Keyboard.Numeric);
            captchaEntry.SetBinding(EntryView.HasErrorProperty, new Binding("CaptchaStatus.IsError"));
            captchaEntry.SetBinding(EntryView.IsSuccessProperty, new Binding("CaptchaIsSuccess"));
            captchaRow.Children.Add(captchaEntry);
            captchaGroup.Children.Add(captchaRow);

            captchaGroup.Children.Add(CreateStatusLabel("CaptchaStatus"));
            captchaInset.Content = captchaGroup;
            accountGroup.Children.Add(captchaInset);

            // Trial notice
            var trialBorder = new Border
            {
                Style = (Style)LookupResource("SignupTrial"),
                Margin = new Thickness(0, 8, 0, 0)
            };
            var trialRow = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 10
            };
            trialRow.Children.Add(new TintedImage
            {
                Source = ImageSource.FromFile("check_icon.png"),
                Style = (Style)LookupResource("SignupTrialIcon")
            });

            var trialText = new VerticalStackLayout { Spacing = 3 };
            Grid.SetColumn(trialText, 1);
            trialText.Children.Add(CreateTranslatedLabel("signup.trial.title", "SignupTrialTitle"));
            trialText.Children.Add(CreateTranslatedLabel("signup.trial.text", "SignupFieldHelp"));
            trialRow.Children.Add(trialText);
            trialBorder.Content = trialRow;
            accountGroup.Children.Add(trialBorder);

            var submitError = new Label
            {
                Margin = new Thickness(0, 8, 0, 0),
                Style = (Style)LookupResource("ErrorText")
            };
            submitError.SetBinding(Label.TextProperty, new Binding("Form.ErrorMessage"));
            submitError.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasSubmitError"));
            accountGroup.Children.Add(submitError);

            var submitButton = new ButtonView { Margin = new Thickness(0, 8, 0, 0) };
            submitButton.SetBinding(ButtonView.TextProperty, Tr("signup.submit"));
            submitButton.SetBinding(ButtonView.CommandProperty, new Binding("SubmitCommand"));
            submitButton.SetBinding(ButtonView.IsLoadingProperty, new Binding("Form.IsLoading"));
            accountGroup.Children.Add(submitButton);

            accountGroup.Children.Add(CreateLinkButton("signup.back", "BackCommand"));
            content.Children.Add(accountGroup);

            // Success step
            var successGroup = new VerticalStackLayout { Spacing = 12, Padding = new Thickness(0, 16) };
            successGroup.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSuccessStep"));

            successGroup.Children.Add(new TintedImage
            {
                Source = ImageSource.FromFile("mail_icon.png"),
                Style = (Style)LookupResource("StateIcon")
            });
            successGroup.Children.Add(CreateTranslatedLabel("signup.confirm.heading", "StateTitle"));
            successGroup.Children.Add(CreateTranslatedLabel("signup.confirm.message", "MutedText"));
            successGroup.Children.Add(CreateTranslatedLabel("signup.confirm.hint", "MutedText"));

            var loginLookupError = new Label { Style = (Style)LookupResource("ErrorText") };
            loginLookupError.SetBinding(Label.TextProperty, new Binding("LoginLookupError"));
            loginLookupError.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasLoginLookupError"));
            successGroup.Children.Add(loginLookupError);

            var goToLoginButton = new ButtonView { Margin = new Thickness(0, 8, 0, 0) };
            goToLoginButton.SetBinding(ButtonView.TextProperty, Tr("nav.login"));
            goToLoginButton.SetBinding(ButtonView.CommandProperty, new Binding("GoToLoginCommand"));
            goToLoginButton.SetBinding(ButtonView.IsLoadingProperty, new Binding("IsBusy"));
            successGroup.Children.Add(goToLoginButton);
            content.Children.Add(successGroup);

            // Footer
            var footerActions = new VerticalStackLayout { Spacing = 0, Margin = new Thickness(0, 8, 0, 0) };
            footerActions.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowProgress"));
            footerActions.Children.Add(CreateTranslatedLabel("signup.haveAccount", "MutedText"));
            footerActions.Children.Add(CreateLinkButton("nav.login", "HaveAccountCommand"));
            content.Children.Add(footerActions);

            card.Content = content;
            formScroll.Content = card;
            root.Children.Add(formScroll);
            root.Children.Add(new AuthHeader());
            Content = root;
        }

        /// <summary>
        /// Turns a key such as "signup.next" into a binding, used for every Text or Placeholder in
        /// the page that shows localized text.
        /// </summary>
        private static BindingBase Tr(string key)
        {
            // Builds the translation binding in code by calling the markup extension directly,
            // with no service provider.
            return ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);
        }

        /// <summary>
        /// Checks the page's own resources, then the application's. A missing key throws, so a
        /// misspelled style key fails while the page is being built rather than leaving a control
        /// unstyled.
        /// </summary>
        private object LookupResource(string key)
        {
            // Page resources are checked first, so a page-level entry hides an application entry
            // with the same key.
            if (Resources.TryGetValue(key, out var value))
                return value;
            // If no application is running, only the page resources are searched, and a miss
            // reaches the throw.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// For example, ("signup.orgName", "FormLabel") gives a FormLabel-styled label that follows
        /// that key's translation; callers then adjust Margin or column.
        /// </summary>
        private Label CreateTranslatedLabel(string key, string styleKey)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, Tr(key));
            label.Style = (Style)LookupResource(styleKey);
            return label;
        }

        /// <summary>
        /// The command path is resolved against the binding context, so both step groups'
        /// "BackCommand" buttons run the same command.
        /// </summary>
        private Button CreateLinkButton(string key, string commandPath)
        {
            var button = new Button();
            button.SetBinding(Button.TextProperty, Tr(key));
            button.Style = (Style)LookupResource("AccentLinkButton");
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            return button;
        }

        /// <summary>
        /// The message goes in the Star column 0 by default, and CreateCheckingIndicator places its
        /// spinner in the Auto column 1.
        /// </summary>
        private static Grid CreateStatusRow()
        {
            return new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 8
            };
        }

        private Label CreateStatusLabel(string statusPath)
        {
            var label = new Label();
            // BindingContext is set first, so the Text and IsVisible paths below resolve against
            // the status object at statusPath, not against the page's view model.
            label.SetBinding(BindableObject.BindingContextProperty, new Binding(statusPath));
            label.SetBinding(Label.TextProperty, new Binding("Text"));
            // A status whose IsVisible is false hides the message, and the row then takes no space
            // for it.
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible"));
            label.Style = (Style)LookupResource("SignupFieldMessage");
            return label;
        }

        private ActivityIndicator CreateCheckingIndicator(string checkingPath)
        {
            var indicator = new ActivityIndicator { WidthRequest = 16, HeightRequest = 16 };
            // Column 1 is the Auto column of the grid from CreateStatusRow, so the spinner sits to
            // the right of the message.
            Grid.SetColumn(indicator, 1);
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(checkingPath));
            // Visibility follows the same flag as IsRunning, so the spinner takes no space when
            // idle.
            indicator.SetBinding(VisualElement.IsVisibleProperty, new Binding(checkingPath));
            // Picks the colour for the current app theme, light or dark.
            indicator.SetAppTheme(ActivityIndicator.ColorProperty, LookupResource("LpMutedLight"), LookupResource("LpMutedDark"));
            return indicator;
        }
    }
}
