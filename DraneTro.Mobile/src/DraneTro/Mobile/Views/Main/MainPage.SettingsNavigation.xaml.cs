/*
 * Builds the settings-area navigation entries of the main page in code rather than in markup. Each
 * entry is a Grid with optional active-state highlights, an icon, a caption and a button, and
 * every child shares the Grid's single default cell.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.Infrastructure.Logging;
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using System;
using System.Collections.Generic;

namespace DraneTro.Mobile.Views.Main;

/// <summary>
/// Main shell page hosting navigation + workspace.
/// </summary>
public partial class MainPage : BasePage<MainViewModel>, IMainPage, IBasePage, IDisposable, IShellHost, IHorizontalSwipeTarget
{
    public MainPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Navigation entries of the settings area, in display order.
    /// </summary>
    private static IReadOnlyList<View> CreateSettingsNavigationItems()
    {
        // Entries appear in array order; the CloseSubmenuCommand entry passes null, so it gets no
        // active highlight.
        return new View[]
        {
            CreateNavigationItem(nameof(MainViewModel.NavigateCommand), nameof(MainViewModel.IsRegisterConfigurationActive)),
            CreateNavigationItem(nameof(MainViewModel.CloseSubmenuCommand), null),
            CreateNavigationItem(nameof(MainViewModel.NavigateCommand), nameof(MainViewModel.IsSettingsActive)),
            CreateNavigationItem(nameof(MainViewModel.NavigateCommand), nameof(MainViewModel.IsSettingsGeneralActive)),
        };
    }

    /// <summary>
    /// Builds one navigation entry: icon and caption follow the button's text colour,
    /// the caption is shown only when navigation labels are enabled.
    /// </summary>
    private static View CreateNavigationItem(string commandPath, string? activePath)
    {
        var button = new Button();
        var icon = new Label();
        var caption = new Label();

        // The icon takes its colour from the button's TextColor, so any recolouring of the button
        // carries over to the icon.
        icon.SetBinding(Label.TextColorProperty, new Binding(nameof(Button.TextColor), source: button));
        caption.SetBinding(VisualElement.IsVisibleProperty, nameof(MainViewModel.ShowNavLabels));
        caption.SetBinding(Label.TextColorProperty, new Binding(nameof(Button.TextColor), source: button));
        // Binding paths without a source resolve against the BindingContext the entry inherits.
        button.SetBinding(Button.CommandProperty, commandPath);

        var item = new Grid();
        if (activePath is not null)
        {
            var activeBackground = new BoxView();
            var activeBar = new BoxView();
            // Both highlight views bind the same boolean, so they show and hide together.
            activeBackground.SetBinding(VisualElement.IsVisibleProperty, activePath);
            activeBar.SetBinding(VisualElement.IsVisibleProperty, activePath);
            item.Add(activeBackground);
            item.Add(activeBar);
        }

        item.Add(icon);
        item.Add(caption);
        // Grid children stack in add order, so the button is added last to sit on top and take
        // taps across the whole entry.
        item.Add(button);
        return item;
    }
}
