/*
 * Builds the organization step of the sign-up page in code as one view tree, with every control
 * bound by path to the inherited SignUpHostViewModel binding context rather than holding its own
 * state. Text typed into the name and slug entries flows back to the view model's Form, and
 * leaving the slug entry triggers a slug command whose resulting SlugStatus and
 * Form.IsCheckingSlug drive the border colour, status text and spinner.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.SignUp;

public partial class SignUpPage : BasePage<SignUpHostViewModel>, ISignUpPage
{
    private View BuildOrganizationStep()
    {
        var progressBar = new ProgressBar();
        progressBar.SetBinding(IsVisibleProperty, new Binding(nameof(SignUpHostViewModel.ShowProgress)));
        progressBar.SetBinding(ProgressBar.ProgressProperty, new Binding(nameof(SignUpHostViewModel.Progress)));

        // The two markers bind to the same flag, one through InvertedBoolConverter, so exactly one
        // is visible: this one while IsAccountStepReached is false, the next one once it becomes
        // true.
        var organizationStepMarker = new BoxView();
        organizationStepMarker.SetBinding(IsVisibleProperty,
            new Binding(nameof(SignUpHostViewModel.IsAccountStepReached), converter: new InvertedBoolConverter()));

        var accountStepMarker = new BoxView();
        accountStepMarker.SetBinding(IsVisibleProperty, new Binding(nameof(SignUpHostViewModel.IsAccountStepReached)));

        var organizationNameEntry = new Entry();
        organizationNameEntry.SetBinding(Entry.TextProperty, new Binding("Form.OrganizationName", BindingMode.TwoWay));

        var organizationSlugEntry = new Entry();
        organizationSlugEntry.SetBinding(Entry.TextProperty, new Binding("Form.OrganizationSlug", BindingMode.TwoWay));

        // Unfocused fires when the user leaves the slug entry, so the slug command runs once per
        // edit rather than on every keystroke.
        var slugUnfocusedBehavior = new EventToCommandBehavior { EventName = nameof(VisualElement.Unfocused) };
        slugUnfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(nameof(SignUpHostViewModel.SlugUnfocusedCommand)));
        organizationSlugEntry.Behaviors.Add(slugUnfocusedBehavior);

        var slugBorder = new Border { Content = organizationSlugEntry };
        // With neither flag true, no trigger applies and the border keeps its default stroke.
        slugBorder.Triggers.Add(new DataTrigger(typeof(Border))
        {
            Binding = new Binding("SlugStatus.IsError"),
            Value = true,
            Setters = { new Setter { Property = Border.StrokeProperty, Value = new SolidColorBrush(Colors.Red) } }
        });
        slugBorder.Triggers.Add(new DataTrigger(typeof(Border))
        {
            Binding = new Binding("SlugStatus.IsSuccess"),
            Value = true,
            Setters = { new Setter { Property = Border.StrokeProperty, Value = new SolidColorBrush(Colors.Green) } }
        });

        var slugStatusLabel = new Label();
        // Rebinding this label's context to SlugStatus lets the Text path below resolve as
        // SlugStatus.Text on the view model.
        slugStatusLabel.SetBinding(BindingContextProperty, new Binding(nameof(SignUpHostViewModel.SlugStatus)));
        slugStatusLabel.SetBinding(Label.TextProperty, new Binding(nameof(FieldStatus.Text)));

        var slugCheckIndicator = new ActivityIndicator();
        // Both properties share one path, so the spinner is shown only while it is running.
        slugCheckIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("Form.IsCheckingSlug"));
        slugCheckIndicator.SetBinding(IsVisibleProperty, new Binding("Form.IsCheckingSlug"));

        var countryPicker = new Picker();
        countryPicker.SetBinding(Picker.ItemsSourceProperty, new Binding(nameof(SignUpHostViewModel.CountryOptions)));
        countryPicker.SetBinding(Picker.SelectedItemProperty, new Binding(nameof(SignUpHostViewModel.SelectedCountry), BindingMode.TwoWay));

        var organizationForm = new VerticalStackLayout
        {
            Children =
            {
                organizationNameEntry,
                slugBorder,
                slugCheckIndicator,
                slugStatusLabel,
                countryPicker
            }
        };
        // Only the form is hidden outside the organization step; the progress bar and step markers
        // stay in the returned layout.
        organizationForm.SetBinding(IsVisibleProperty, new Binding(nameof(SignUpHostViewModel.IsOrganizationStep)));

        return new VerticalStackLayout
        {
            Children =
            {
                progressBar,
                new HorizontalStackLayout { Children = { organizationStepMarker, accountStepMarker } },
                organizationForm
            }
        };
    }
}
