using CommunityToolkit.Mvvm.Input;
using DraneTro.Mobile.Services.Printing;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Orders;
using DraneTro.Mobile.Views.Register;
using Colors = DraneTro.Mobile.Styles.Colors;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage
{
    public new MainViewModel? ViewModel => base.ViewModel as MainViewModel;

    public IAsyncRelayCommand? NavigateCommand => (base.BindingContext as MainViewModel)?.NavigateCommand;

    public MainPage()
    {
        InitializeComponent();
        PrintNowHeaderButton.Command = new AsyncRelayCommand(PrintNowAsync);
#if WINDOWS
        LiveEngineHeaderButton.Command = new AsyncRelayCommand(OpenLiveEngineAsync);
#endif
#if CMP_TESTERS
        TestersHeaderButton.Command = new RelayCommand(OpenTestersAsync);
#else
        TestersHeaderButton.IsVisible = false;
        TestersHeaderButton.WidthRequest = 0;
#endif

        SubscribeViewModelEvents();
        ApplyNavigationCommand();
    }

    protected override void ApplyViewState(string state)
    {
        _isSyncing = state == ViewStates.Syncing;
        var assistantVisible = ViewModel?.IsAssistantPanelVisible == true;
        OrderControlSurface.IsVisible = !assistantVisible;
        AssistantPanel.IsVisible = assistantVisible;
        NumDock.IsVisible = !assistantVisible;
        OrderButtonsDock.IsVisible = !assistantVisible;
    }

    private void ApplyNavigationCommand()
    {
        if (Header != null)
        {
            Header.NavigateCommand = NavigateCommand;
        }
    }

#if WINDOWS
    private async Task OpenLiveEngineAsync()
    {
        UiButtonFeedback.SetBusy(LiveEngineHeaderButton, true);
        RefreshHeaderTestersEngine();

        try
        {
            await ToolboxHelpers.EnsureMockServerReadyAsync();
            await ApiSyncEngineProcess.EnsureStartedAsync();
            ApiSyncEngineProcess.OpenLiveLogViewer();
            RefreshHeaderTestersEngine();
        }
        finally
        {
            UiButtonFeedback.SetBusy(LiveEngineHeaderButton, false);
        }
    }
#endif

    private void RefreshHeaderTestersEngine()
    {
#if WINDOWS
        var t = ToolboxHelpers.GetTestersIndicatorState();
        switch (t)
        {
            case "native":
                LiveEngineHeaderButton.TextColor = Colors.Success;
                LiveEngineHeaderButton.Source = AppIcons.Check;
                return;
            case "mockonly":
                LiveEngineHeaderButton.TextColor = Colors.Warning;
                LiveEngineHeaderButton.Source = AppIcons.Warning;
                return;
            default:
                LiveEngineHeaderButton.TextColor = Colors.Error;
                LiveEngineHeaderButton.Source = AppIcons.Error;
                return;
        }
#endif
    }

    private async Task PrintNowAsync()
    {
        if (ViewModel == null)
        {
            return;
        }

        UiButtonFeedback.SetBusy(PrintNowHeaderButton, true);

        var printed = await ViewModel.PrintCommandedInvoiceAsync();
        if (!printed && !string.IsNullOrWhiteSpace(ViewModel.ErrorText))
        {
            ToolboxHelpers.ShowAlert("Print not available", ViewModel.ErrorText!);
        }

        UiButtonFeedback.SetBusy(PrintNowHeaderButton, false);
    }

#if CMP_TESTERS
    private void OpenTestersAsync()
    {
        var preferredRoute = GetTestersPresetRoute();
        var useLaunchWorkspace = preferredRoute == ToolboxHelpers.TestersLabDeviceRegister
            || preferredRoute == ToolboxHelpers.TestersLabLog;
        ToolboxHelpers.OpenTesters(
            preferredRoute,
            useLaunchWorkspace ? null : ViewModel?.SelectedPhone,
            useLaunchWorkspace ? null : ViewModel?.SelectedTenant,
            useLaunchWorkspace ? null : ViewModel?.Workspace?.Model);
    }

    private string? GetTestersPresetRoute()
    {
        if (ViewModel?.IsVirtualRegisterActive == true && ViewModel.VirtualRegister != null)
        {
            return ToolboxHelpers.TestersLabDeviceRegister;
        }

        if (ViewModel?.IsOrderHistoryActive == true
            && ViewModel.OrderHistory?.SelectedOrder != null
            && !ViewModel.InspectorPane.IsOpen)
        {
            return ToolboxHelpers.TestersLabDatabaseOrderHistory;
        }

        return ToolboxHelpers.TestersLabLog;
    }
#endif
}
