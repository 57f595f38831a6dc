/*
 * Holds static padding and rectangle values shared across the MainPage partial class.
 */
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage, IShellHost, IHorizontalSwipeTarget
{
    /// <summary>
    /// Thickness(horizontal, vertical) gives 4 on the left and right and 8 on the top and bottom.
    /// </summary>
    private static readonly Thickness RailPadding = new(4, 8);
    /// <summary>
    /// A single value sets all four sides to 8.
    /// </summary>
    private static readonly Thickness DrawerPadding = new(8);
    private static readonly Microsoft.Maui.Graphics.Rect Unclipped = new(0, 0, 100000, 100000);
}
