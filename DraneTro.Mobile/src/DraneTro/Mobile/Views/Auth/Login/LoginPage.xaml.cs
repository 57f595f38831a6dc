/*
 * Login form page that chains the login field to the password field and scrolls the submit button
 * into view whenever the form's scroll area becomes shorter than its last recorded height.
 */
using CommunityToolkit.Maui.Core.Views;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.Controls.EntryView;
using DraneTro.Mobile.ViewModels.Login;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.Login;

public partial class LoginPage : BasePage<LoginViewModel>, ILoginPage
{
    private double _scrollHeight;

    public LoginPage()
    {
        InitializeComponent();

        LoginField.NextField = PasswordField;
        FormScroll.SizeChanged += OnFormScrollSizeChanged;
    }

    private void OnFormScrollSizeChanged(object? sender, EventArgs e)
    {
        // The zero check means the first size change only records a height and never counts as
        // shrinking.
        bool isShrinking = _scrollHeight > 0 && FormScroll.Height < _scrollHeight;
        _scrollHeight = FormScroll.Height;

        if (isShrinking)
        {
            FormScroll.ScrollToAsync(SubmitButton, ScrollToPosition.End, true).Forget();
        }
    }

    protected override void Dispose(bool disposing)
    {
        FormScroll.SizeChanged -= OnFormScrollSizeChanged;

        base.Dispose(disposing);
    }
}
