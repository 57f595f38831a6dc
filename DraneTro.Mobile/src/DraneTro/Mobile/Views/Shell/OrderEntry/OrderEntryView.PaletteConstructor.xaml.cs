/*
 * Holds the order-entry shell view's static dialog palette, its XAML-loading constructor and a
 * disposal override that does nothing. None of these members touch the bound
 * OrderEntryHostViewModel directly.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Contracts.Catalog;
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Core.ViewModels.Search;
using DraneTro.Core.ViewModels.Shared;
using DraneTro.Mobile.Components.OrderEntry;
using DraneTro.Mobile.Components.Search;
using DraneTro.Mobile.Components.Shared;
using DraneTro.Mobile.Helpers;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.Tablet.Localization;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Services.UI;
using DraneTro.Lib.ScheduledMaterials;
using Application = Microsoft.Maui.Controls.Application;
using Button = Microsoft.Maui.Controls.Button;
using ItemModifierFieldViewModel = DraneTro.Core.ViewModels.OrderEntry.ItemModifierFieldViewModel;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// The field is static readonly, so the palette is created once and the same instance serves
    /// every OrderEntryView. GridLineColor's eight-digit value includes alpha.
    /// </summary>
    static readonly ThemePalette DialogPalette = new(
        PageBg: Color.FromArgb("#1C2028"),
        CardBg: Color.FromArgb("#22252C"),
        Accent: Color.FromArgb("#6C8EBF"),
        TextPrimary: Color.FromArgb("#C9D1D9"),
        TextSecondary: Color.FromArgb("#8B949E"),
        Border: Color.FromArgb("#2A2D35"),
        GridLineColor: Color.FromArgb("#22253098"),
        IsCompact: true);

    /// <summary>
    /// Only loads the markup defined for this view.
    /// </summary>
    public OrderEntryView() { InitializeComponent(); }

    /// <summary>
    /// Overrides the base disposal hook with an empty body.
    /// </summary>
    protected override void DisposeViewModel() { }
}
