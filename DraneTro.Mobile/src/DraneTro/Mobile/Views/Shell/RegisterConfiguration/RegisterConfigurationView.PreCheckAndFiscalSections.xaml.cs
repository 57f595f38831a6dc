/*
 * Builds the pre-check and fiscal sections of the register configuration view in code, using
 * markup extension bindings instead of XAML. Each binding path starts with "Config." and is
 * resolved against the binding context these elements get from their parent at runtime. Neither
 * builder holds state, so each call returns a fresh element tree.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Markup;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using DraneTro.Contracts.Printer;
using DraneTro.Core.ViewModels.Settings;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;


namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
{
    /// <summary>
    /// Stacks a pre-check switch over an error label. The switch keeps the default two-way mode of
    /// IsToggled, so flipping it writes Config.IsPreCheckBigNumber back. The label binds to
    /// Config.PreCheckPrinterError twice: once for its text, once for visibility through the
    /// converter. A null or empty string hides it and any other text shows it.
    /// </summary>
    private static View BuildPreCheckSection()
        => new VerticalStackLayout
        {
            Children =
            {
                new Switch()
                    .Bind(Switch.IsToggledProperty, "Config.IsPreCheckBigNumber"),
                new Label()
                    .Bind(Label.TextProperty, "Config.PreCheckPrinterError")
                    .Bind(VisualElement.IsVisibleProperty, "Config.PreCheckPrinterError",
                        converter: new IsStringNotNullOrEmptyConverter()),
            }
        };

    /// <summary>
    /// The summary label always shows, but the bordered card hides everything inside it whenever
    /// Config.IsFiscalCardVisible is false, whatever the inner bindings say. The switch and the
    /// picker's selected item use their default two-way modes. The other bindings are one-way. The
    /// button takes its enabled state from the bound command's CanExecute.
    /// </summary>
    private static View BuildFiscalSection()
        => new VerticalStackLayout
        {
            Children =
            {
                new Label()
                    .Bind(Label.TextProperty, "Config.FiscalDaySummary", BindingMode.OneWay),
                new Border
                {
                    Content = new VerticalStackLayout
                    {
                        Children =
                        {
                            new Switch()
                                .Bind(Switch.IsToggledProperty, "Config.IsDailyReportEnforced"),
                            new Label()
                                .Bind(Label.TextProperty, "Config.LastReportText", BindingMode.OneWay),
                            new HorizontalStackLayout
                            {
                                Children =
                                {
                                    new Picker()
                                        .Bind(Picker.ItemsSourceProperty, "Config.MarketplaceFormOptions", BindingMode.OneWay)
                                        .Bind(Picker.SelectedItemProperty, "Config.SelectedMarketplaceForm"),
                                }
                            }
                            .Bind(VisualElement.IsVisibleProperty, "Config.IsMarketplaceRowVisible", BindingMode.OneWay),
                            new Button()
                                .Bind(Button.TextProperty, "Config.CloseFiscalDayLabel", BindingMode.OneWay)
                                .Bind(Button.CommandProperty, "Config.CloseFiscalDayCommand", BindingMode.OneWay),
                        }
                    }
                }
                .Bind(VisualElement.IsVisibleProperty, "Config.IsFiscalCardVisible", BindingMode.OneWay),
            }
        };
}
