/*
 * A text-input control that wraps an inner entry in a bordered frame and exposes bindable text,
 * placeholder, icon, keyboard, password, command and validation properties. Changes to IsPassword,
 * HasError, ErrorText and IsSuccess all lead into UpdateVisualState, which sets the border color,
 * the error label and the success icon, with an error taking priority over success. The focus
 * handlers tint the border only in the neutral state, record the focused border in a static weak
 * reference, and run UnfocusedCommand on blur. Completing input moves focus to NextField, and
 * setting NextField also switches the return key to Next.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;
using CommunityToolkit.Maui.Behaviors;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.Resources.Styles;

namespace DraneTro.Mobile.Controls.EntryView;

public partial class EntryView : ContentView
{
    // ------------------------------------------------------------
    // PROPERTIES
    // ------------------------------------------------------------
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(EntryView),
            defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(EntryView));

    public static readonly BindableProperty IconProperty =
        BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(EntryView));

    /// <summary>
    /// Re-running UpdateVisualState here copies the new value onto the inner entry and re-evaluates
    /// the success icon, which is hidden for password fields.
    /// </summary>
    public static readonly BindableProperty IsPasswordProperty =
        BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(EntryView), false,
            propertyChanged: (b, _, __) => ((EntryView)b).UpdateVisualState());

    public static readonly BindableProperty ReturnCommandProperty =
        BindableProperty.Create(nameof(ReturnCommand), typeof(ICommand), typeof(EntryView));

    /// <summary>
    /// Any non-null field gives the keyboard a Next return key; clearing it back to null restores
    /// the default key.
    /// </summary>
    public static readonly BindableProperty NextFieldProperty =
        BindableProperty.Create(nameof(NextField), typeof(EntryView), typeof(EntryView),
            propertyChanged: (b, _, n) => ((EntryView)b).InputEntry.ReturnType = n == null ? ReturnType.Default : ReturnType.Next);

    public static readonly BindableProperty UnfocusedCommandProperty =
        BindableProperty.Create(nameof(UnfocusedCommand), typeof(ICommand), typeof(EntryView));

    public static readonly BindableProperty KeyboardProperty =
        BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(EntryView), Keyboard.Default);

    /// <summary>
    /// This and the two properties below share one change callback, so every change to the
    /// validation state redraws the border and labels at once.
    /// </summary>
    public static readonly BindableProperty HasErrorProperty =
        BindableProperty.Create(nameof(HasError), typeof(bool), typeof(EntryView), false,
            propertyChanged: (b, _, __) => ((EntryView)b).UpdateVisualState());

    public static readonly BindableProperty ErrorTextProperty =
        BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(EntryView),
            propertyChanged: (b, _, __) => ((EntryView)b).UpdateVisualState());

    public static readonly BindableProperty IsSuccessProperty =
        BindableProperty.Create(nameof(IsSuccess), typeof(bool), typeof(EntryView), false,
            propertyChanged: (b, _, __) => ((EntryView)b).UpdateVisualState());

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string? Placeholder
    {
        get => (string?)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public ImageSource? Icon
    {
        get => (ImageSource?)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }
    
    public bool IsPassword
    {
        get => (bool)GetValue(IsPasswordProperty);
        set => SetValue(IsPasswordProperty, value);
    }

    public ICommand ReturnCommand
    {
        get => (ICommand)GetValue(ReturnCommandProperty);
        set => SetValue(ReturnCommandProperty, value);
    }
    

    public EntryView NextField
    {
        get => (EntryView)GetValue(NextFieldProperty);
        set => SetValue(NextFieldProperty, value);
    }

    /// <summary>
    /// This is public so that a preceding field's completion handler can move focus into this
    /// control.
    /// </summary>
    public void FocusInput() => InputEntry.Focus();

    /// <summary>
    /// When NextField is null, completion does nothing here.
    /// </summary>
    private void OnEntryCompleted(object? sender, EventArgs e)
    {
        NextField?.FocusInput();
    }

    public ICommand UnfocusedCommand
    {
        get => (ICommand)GetValue(UnfocusedCommandProperty);
        set => SetValue(UnfocusedCommandProperty, value);
    }

    public Keyboard Keyboard
    {
        get => (Keyboard)GetValue(KeyboardProperty);
        set => SetValue(KeyboardProperty, value);
    }
    
    public bool HasError
    {
        get => (bool)GetValue(HasErrorProperty);
        set => SetValue(HasErrorProperty, value);
    }

    public string? ErrorText
    {
        get => (string?)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }

    public bool IsSuccess
    {
        get => (bool)GetValue(IsSuccessProperty);
        set => SetValue(IsSuccessProperty, value);
    }

    // ------------------------------------------------------------
    // CTOR
    // ------------------------------------------------------------
    public EntryView()
    {
        // This must run before the handlers are attached, because InputEntry, RootBorder and the
        // labels are created by it.
        InitializeComponent();
        InputEntry.Focused   += this.OnEntryFocused;
        InputEntry.Unfocused += this.OnEntryUnfocused;
        InputEntry.Completed += OnEntryCompleted;

        // With default values, this leaves the neutral border and hides both the error label and
        // the success icon.
        UpdateVisualState();
    }

    // ------------------------------------------------------------
    // VISUAL STATE
    // ------------------------------------------------------------
    private void UpdateVisualState()
    {
        // This resets the masking to IsPassword, so a password revealed with the toggle is masked
        // again whenever HasError, ErrorText, IsSuccess or IsPassword changes.
        InputEntry.IsPassword = IsPassword;
        
        // Error is checked first, so with HasError and IsSuccess both true the border is
        // danger-colored and the success icon is hidden.
        if (HasError)
        {
            RootBorder.Stroke  = ThemeColors.LpDanger;            
            // ErrorText has a change callback, so a new message shows as soon as it is set.
            ErrorLabel.Text    = ErrorText;
            // A null or empty ErrorText hides the label while the border stays danger-colored.
            ErrorLabel.IsVisible = !string.IsNullOrEmpty(ErrorText);
            SuccessIcon.IsVisible = false;
        }
        else if (IsSuccess)
        {
            RootBorder.Stroke  = ThemeColors.LpSuccess;
            // For example, IsSuccess true with IsPassword true gives a success border but no icon,
            // leaving room for the reveal toggle.
            SuccessIcon.IsVisible = !IsPassword;
            ErrorLabel.IsVisible  = false;
        }
        else
        {
            RootBorder.Stroke  = ThemeColors.LpBorder;
            SuccessIcon.IsVisible = false;
            ErrorLabel.IsVisible  = false;
        }
    }

    // ------------------------------------------------------------
    // TOGGLE PASSWORD
    // ------------------------------------------------------------
    private void OnTogglePasswordClicked(object? sender, EventArgs e)
    {
        // Only the inner entry's masking flips; the bindable IsPassword keeps its value.
        InputEntry.IsPassword = !InputEntry.IsPassword;
    }

    // ------------------------------------------------------------
    // FOCUS / UNFOCUS
    // ------------------------------------------------------------
    
    internal static System.WeakReference<VisualElement>? FocusedChrome { get; private set; }
    /// <summary>
    /// FocusedChrome is static, so all instances share it and it holds the border of whichever
    /// field was focused most recently; the weak reference lets a removed control be collected.
    /// </summary>
    private void OnEntryFocused(object? sender, FocusEventArgs e)
    {
        FocusedChrome = new System.WeakReference<VisualElement>(RootBorder);
        // The accent tint is skipped in the error or success state, so those colors stay visible
        // while the user types.
        if (!HasError && !IsSuccess) RootBorder.Stroke = ThemeColors.LpAccent;
    }

    private void OnEntryUnfocused(object? sender, FocusEventArgs e)
    {
        // The reference is cleared only if it still points at this border, so a border that
        // another instance has since recorded is kept.
        if (FocusedChrome?.TryGetTarget(out var t) == true && t == RootBorder) FocusedChrome = null;

        if (!HasError && !IsSuccess) RootBorder.Stroke = ThemeColors.LpBorder;
        // The command runs with a null parameter, and only when it is set and CanExecute(null)
        // returns true.
        if (UnfocusedCommand?.CanExecute(null) == true) UnfocusedCommand.Execute(null);
    }

    private void OnTouchStateChanged(object? sender, CommunityToolkit.Maui.Core.TouchStateChangedEventArgs e)
    {
        // Touch state changes are ignored while the control is disabled.
        if (!IsEnabled)   return;
        _ = e.State;
    }

    private void TouchBehavior_OnTouchGestureCompleted(object? sender,
        TouchGestureCompletedEventArgs e)
    {
        // A disabled control ignores the gesture and keeps its current masking.
        if (!IsEnabled) 
            return;
        
        // This flips masking the same way as the toggle button and is overridden again by the next
        // UpdateVisualState.
        InputEntry.IsPassword = !InputEntry.IsPassword;
    }
}
