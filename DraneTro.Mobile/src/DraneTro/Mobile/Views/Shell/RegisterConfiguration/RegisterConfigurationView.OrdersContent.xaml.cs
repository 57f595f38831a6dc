/*
 * Builds the orders section of the register configuration screen in code: a vertical stack holding
 * a loading spinner, five on/off switches, a default order type picker and a summary label. Every
 * control binds to a path under "Config" on the inherited binding context, so the view holds no
 * state of its own. The switches and the picker's selection write back two-way, while the options
 * list and the summary label only read.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
{
    /// <summary>
    /// Each call builds new controls, and their bindings resolve only once the layout sits under a
    /// binding context that exposes Config.
    /// </summary>
    private View CreateOrdersConfigurationContent()
    {
        var loadingIndicator = new ActivityIndicator();
        // The same flag drives both spinning and visibility, so the spinner takes no space while
        // nothing loads.
        loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("Config.IsLoading"));
        loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("Config.IsLoading"));

        var tableSwitch = new Switch();
        tableSwitch.SetBinding(Switch.IsToggledProperty, new Binding("Config.IsTableEnabled", BindingMode.TwoWay));

        var guestsSwitch = new Switch();
        guestsSwitch.SetBinding(Switch.IsToggledProperty, new Binding("Config.IsGuestsEnabled", BindingMode.TwoWay));

        var pagerSwitch = new Switch();
        pagerSwitch.SetBinding(Switch.IsToggledProperty, new Binding("Config.IsPagerEnabled", BindingMode.TwoWay));

        var readyBySwitch = new Switch();
        readyBySwitch.SetBinding(Switch.IsToggledProperty, new Binding("Config.IsReadyByEnabled", BindingMode.TwoWay));

        var orderTypeSwitch = new Switch();
        orderTypeSwitch.SetBinding(Switch.IsToggledProperty, new Binding("Config.IsOrderTypeEnabled", BindingMode.TwoWay));

        var defaultOrderTypePicker = new Picker();
        defaultOrderTypePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Config.DefaultOrderTypeOptions", BindingMode.OneWay));
        defaultOrderTypePicker.SetBinding(Picker.SelectedItemProperty, new Binding("Config.SelectedDefaultOrderType", BindingMode.TwoWay));
        // The picker follows the order type switch, so turning that switch off disables it while
        // its bound selection stays as it was.
        defaultOrderTypePicker.SetBinding(VisualElement.IsEnabledProperty, new Binding("Config.IsOrderTypeEnabled"));

        var enabledOrderTypesLabel = new Label();
        enabledOrderTypesLabel.SetBinding(Label.TextProperty, new Binding("Config.EnabledOrderTypesLabel", BindingMode.OneWay));

        // The order of Children is the on-screen order, from top to bottom.
        return new VerticalStackLayout
        {
            Children =
            {
                loadingIndicator,
                tableSwitch,
                guestsSwitch,
                pagerSwitch,
                readyBySwitch,
                orderTypeSwitch,
                defaultOrderTypePicker,
                enabledOrderTypesLabel
            }
        };
    }
}
