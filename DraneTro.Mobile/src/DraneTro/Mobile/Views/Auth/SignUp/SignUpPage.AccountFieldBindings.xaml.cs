/*
 * Supplies the MAUI Binding objects for the sign-up page's account fields as static factories:
 * each receives the markup's BindingExtension and returns a Binding whose path points into
 * SignUpHostViewModel, its Form, or a FieldStatus. Only the first name, last name and email
 * bindings pass on the extension's Mode; the rest use the default mode.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.SignUp;

public partial class SignUpPage : BasePage<SignUpHostViewModel>, ISignUpPage
{
    internal static BindingBase UserNameStatusBinding(BindingExtension extension)
    {
        return new Binding(nameof(SignUpHostViewModel.UserNameStatus));
    }

    /// <summary>
    /// nameof yields just "Text", so this path resolves against whatever binding context the
    /// element has, not against the host view model.
    /// </summary>
    internal static BindingBase UserNameStatusTextBinding(BindingExtension extension)
    {
        return new Binding(nameof(FieldStatus.Text));
    }

    internal static BindingBase UserNameStatusIsVisibleBinding(BindingExtension extension)
    {
        return new Binding(nameof(FieldStatus.IsVisible));
    }

    /// <summary>
    /// This and the next factory build identical bindings to the form's checking flag.
    /// </summary>
    internal static BindingBase IsCheckingUserNameBinding(BindingExtension extension)
    {
        return new Binding("Form.IsCheckingUserName");
    }

    internal static BindingBase IsCheckingUserNameVisibleBinding(BindingExtension extension)
    {
        return new Binding("Form.IsCheckingUserName");
    }

    internal static BindingBase FirstNameBinding(BindingExtension extension)
    {
        // The dotted path walks Form, then FirstName, and passing extension.Mode lets the markup
        // pick the mode, such as TwoWay for edits.
        return new Binding("Form.FirstName", extension.Mode);
    }

    internal static BindingBase LastNameBinding(BindingExtension extension)
    {
        return new Binding("Form.LastName", extension.Mode);
    }

    internal static BindingBase EmailBinding(BindingExtension extension)
    {
        return new Binding("Form.Email", extension.Mode);
    }

    internal static BindingBase EmailUnfocusedCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(SignUpHostViewModel.EmailUnfocusedCommand));
    }

    internal static BindingBase EmailIsErrorBinding(BindingExtension extension)
    {
        // Reaches through EmailStatus from the host context, unlike EmailStatusTextBinding, which
        // starts at the status object itself.
        return new Binding("EmailStatus.IsError");
    }

    internal static BindingBase EmailIsSuccessBinding(BindingExtension extension)
    {
        return new Binding("EmailStatus.IsSuccess");
    }

    internal static BindingBase EmailStatusBinding(BindingExtension extension)
    {
        return new Binding(nameof(SignUpHostViewModel.EmailStatus));
    }

    internal static BindingBase EmailStatusTextBinding(BindingExtension extension)
    {
        return new Binding(nameof(FieldStatus.Text));
    }

    internal static BindingBase EmailStatusIsVisibleBinding(BindingExtension extension)
    {
        return new Binding(nameof(FieldStatus.IsVisible));
    }

    internal static BindingBase IsCheckingEmailBinding(BindingExtension extension)
    {
        // The extension is ignored here, so this binding always uses the default mode.
        return new Binding("Form.IsCheckingEmail");
    }
}
