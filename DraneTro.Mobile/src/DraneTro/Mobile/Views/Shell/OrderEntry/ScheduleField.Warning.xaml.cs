/*
 * Reusable content view that shows a date label with an edit command, plus warning text gated by a
 * flag. Each value is a bindable property. The constructor points the inner content's binding
 * context at the control itself, so the XAML reads these properties.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class ScheduleField : ContentView
{
    public static readonly BindableProperty DateLabelProperty =
        BindableProperty.Create(nameof(DateLabel), typeof(string), typeof(ScheduleField), defaultValue: string.Empty);
    public static readonly BindableProperty EditCommandProperty =
        BindableProperty.Create(nameof(EditCommand), typeof(IRelayCommand), typeof(ScheduleField));
    /// <summary>
    /// Defaults to an empty string, so the getter's cast yields empty rather than null until a
    /// value is bound.
    /// </summary>
    public static readonly BindableProperty WarningTextProperty =
        BindableProperty.Create(nameof(WarningText), typeof(string), typeof(ScheduleField), defaultValue: string.Empty);
    /// <summary>
    /// Defaults to false. The text and the flag are separate properties and are not kept in sync
    /// here.
    /// </summary>
    public static readonly BindableProperty HasWarningProperty =
        BindableProperty.Create(nameof(HasWarning), typeof(bool), typeof(ScheduleField), defaultValue: false);

    public ScheduleField()
    {
        InitializeComponent();
        if (Content is not null)
        {
            // The context is set on Content rather than on this, so the control keeps its
            // inherited context. Bindings a host places on these properties still resolve against
            // the host's view model.
            Content.BindingContext = this;
        }
    }

    public string DateLabel
    {
        get => (string)GetValue(DateLabelProperty);
        set => SetValue(DateLabelProperty, value);
    }

    public IRelayCommand? EditCommand
    {
        get => (IRelayCommand?)GetValue(EditCommandProperty);
        set => SetValue(EditCommandProperty, value);
    }

    public string WarningText
    {
        get => (string)GetValue(WarningTextProperty);
        set => SetValue(WarningTextProperty, value);
    }

    public bool HasWarning
    {
        get => (bool)GetValue(HasWarningProperty);
        set => SetValue(HasWarningProperty, value);
    }
}
