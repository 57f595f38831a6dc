/*
 * Content view that pairs a date label with an optional edit command. Both are bindable
 * properties, which the inner XAML reads through a binding context set to the control.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class ScheduleField : ContentView
{
    public static readonly BindableProperty DateLabelProperty =
        BindableProperty.Create(nameof(DateLabel), typeof(string), typeof(ScheduleField), defaultValue: string.Empty);
    /// <summary>
    /// No default is given, so EditCommand stays null until it is bound.
    /// </summary>
    public static readonly BindableProperty EditCommandProperty =
        BindableProperty.Create(nameof(EditCommand), typeof(IRelayCommand), typeof(ScheduleField));

    public ScheduleField()
    {
        InitializeComponent();
        // Skips the wiring if the XAML produced no content.
        if (Content is not null)
        {
            // The inner elements bind to DateLabel and EditCommand here, while the control's own
            // context stays inherited from its host.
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
}
