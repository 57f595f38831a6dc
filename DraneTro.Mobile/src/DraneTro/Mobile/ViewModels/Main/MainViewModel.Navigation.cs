/*
 * Moves the shell between sections and mirrors the shown section's header. Commands and navigator
 * events meet in NavigateToAsync, which closes the drawer, sends denied targets to Workspace, lets
 * the current section block the move, records the target, and then opens it. A section already
 * held in the view cache opens directly; otherwise a loading overlay covers its preparation.
 * OpenSectionAsync and IsSectionReady map each section to its view-model interface. FollowHeader
 * then subscribes to the opened section so its title, subtitle, modal and dropdown state flow into
 * the shell.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.ViewModels.Shell.Kds;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.ViewModels.Shell.Workspace;

namespace DraneTro.Mobile.ViewModels.Main;

public partial class MainViewModel
{
    [RelayCommand]
    private async Task Navigate(string section)
    {
        // Names that do not parse are ignored; Enum.TryParse also accepts numeric strings.
        if (Enum.TryParse<ShellSection>(section, out var target))
            await NavigateToAsync(target);
    }

    /// <summary>
    /// payOrderId goes only to VirtualRegister; confirmedLeave skips the leave guard; restart
    /// reopens the current section even when it is already shown.
    /// </summary>
    private async Task NavigateToAsync(ShellSection target, Guid? payOrderId = null, bool confirmedLeave = false, bool restart = false)
    {
        // Captured before closing, so the code below knows whether to wait for the sidebar to
        // settle.
        var drawerWasOpen = IsSidebarOpen;
        IsSidebarOpen = false;

        if (!CanOpen(target)) target = ShellSection.Workspace;

        // The same section is skipped only after a first open has happened; before that, or after
        // unlock, it opens anyway.
        if (_sectionOpened && target == CurrentSection && !restart) return;

        // A section holding unsaved work vetoes its own departure FIRST — the
        // destination is neither torn down nor prepared while the current
        // section still owns the workspace.
        if (!confirmedLeave && ActiveLeaveGuard is { HasUnsavedWork: true } guard)
        {
            // The target is kept for ConfirmLeave, and nothing else changes until the user
            // answers.
            _pendingLeaveTarget = target;
            IsLeaveConfirmVisible = true;
            return;
        }

        CurrentSection = target;
        _sectionOpened = true;
        // A pinned sidebar keeps its own menu: follow the section at the time
        // the user asked for it, exactly as the drawer's reset does.
        if (IsSidebarPinned) OpenMenu = MenuOf(target);

        // Records the target on the resume state.
        ShellResume!.Section = target;

        // Restart relaunches Order Entry in place; a failure falls through to
        // the ordinary path below.
        IBaseShellViewModel? restarted = null;
        // Only NewOrder supports restart; for any other section the request takes the ordinary
        // path.
        if (restart && target == ShellSection.NewOrder)
        {
            restarted = null;
            try
            {
                restarted = await NavigationService!
                    .RestartShellViewAsync<IOrderEntryViewModel>();
            }
            catch (Exception ex) { ex.TrackError(); }
            // A null result or an exception falls through to the ordinary open below.
            if (restarted != null)
            {
                FollowHeader(restarted);
                return;
            }
        }

        // Kds and any section without a case in IsSectionReady report false, so they always take
        // the loading path.
        if (IsSectionReady(target))
        {
            // Opening a section is held back until the drawer has finished closing.
            if (drawerWasOpen) await mainPage.WhenSidebarSettledAsync();
            restarted = null;
            // If the fast open fails, the error is tracked and the loading path below tries
            // OpenSectionAsync a second time.
            try { restarted = await OpenSectionAsync(target, payOrderId); }
            catch (Exception ex) { ex.TrackError(); }
            if (restarted != null) { FollowHeader(restarted); return; }
        }

        // ── Target needs preparing (not yet shown): overlay a full-screen
        //    spinner until its first window is ready.
        IsSectionLoading = true;
        // Clears the header and its modal and dropdown flags while nothing is followed.
        FollowHeader(null);
        if (drawerWasOpen)
            await mainPage.WhenSidebarSettledAsync();
        else
            await mainPage.WhenRenderedAsync();
        // The two skeleton sections wait for one more render pass before opening.
        if (target == ShellSection.VirtualRegister || target == ShellSection.NewOrder)
            await mainPage.WhenRenderedAsync();
        // Unlike the fast path, an exception here is not caught; the finally still clears
        // IsSectionLoading before the exception leaves the method.
        try { restarted = await OpenSectionAsync(target, payOrderId); }
        finally { IsSectionLoading = false; }

        FollowHeader(restarted);
    }

    /// <summary>
    /// Workspace and any section without a case open IWorkspaceViewModel.
    /// </summary>
    private Task<IBaseShellViewModel> OpenSectionAsync(ShellSection target, Guid? payOrderId) => target switch
    {
        ShellSection.VirtualRegister => NavigationService!.OpenShellViewAsync<IVirtualRegisterViewModel, VirtualRegisterIntent>(new VirtualRegisterIntent { PayOrderId = payOrderId }),
        ShellSection.OrderHistory => NavigationService!.OpenShellViewAsync<IOrderHistoryViewModel>(),
        ShellSection.RegisterConfiguration => NavigationService!.OpenShellViewAsync<IRegisterConfigurationViewModel>(),
        ShellSection.NewOrder => NavigationService!.OpenShellViewAsync<IOrderEntryViewModel>(),
        ShellSection.Settings => OpenSettingsAsync(SettingsPage.Profile),
        ShellSection.SettingsGeneral => OpenSettingsAsync(SettingsPage.General),
        ShellSection.SettingsPrinters => OpenSettingsAsync(SettingsPage.Printers),
        ShellSection.SettingsUnsentOrders => OpenSettingsAsync(SettingsPage.UnsentOrders),
        ShellSection.Kds => NavigationService!.OpenShellViewAsync<IKdsViewModel>(),
        _ => NavigationService!.OpenShellViewAsync<IWorkspaceViewModel>(),
    };

    // True if the target section's view-model is already resident (hidden or
    // active) in the cached-view store.
    private bool IsSectionReady(ShellSection target) => target switch
    {
        ShellSection.NewOrder => NavigationService!.IsShellViewReady<IOrderEntryViewModel>(),
        ShellSection.Workspace => NavigationService!.IsShellViewReady<IWorkspaceViewModel>(),
        ShellSection.VirtualRegister => NavigationService!.IsShellViewReady<IVirtualRegisterViewModel>(),
        ShellSection.OrderHistory => NavigationService!.IsShellViewReady<IOrderHistoryViewModel>(),
        ShellSection.RegisterConfiguration => NavigationService!.IsShellViewReady<IRegisterConfigurationViewModel>(),
        ShellSection.Settings or ShellSection.SettingsGeneral or ShellSection.SettingsPrinters or ShellSection.SettingsUnsentOrders => NavigationService!.IsShellViewReady<ISettingsViewModel>(),
        _ => false,
    };

    /// <summary>
    /// All four settings sections share one view model and differ only by the page in the intent.
    /// </summary>
    private Task<IBaseShellViewModel> OpenSettingsAsync(SettingsPage page) =>
        NavigationService!.OpenShellViewAsync<ISettingsViewModel, SettingsIntent>(new SettingsIntent { Page = page });

    /// <summary>
    /// Follows a new section, or no section when null, and copies its current header values at
    /// once.
    /// </summary>
    private void FollowHeader(IBaseShellViewModel? section)
    {
        // Detaching first stops the previous section from writing into the header.
        DetachHeader();
        if (section != null)
        {
            // A weak reference, so following a section does not keep it in memory.
            _headerSource = new WeakReference<IBaseShellViewModel>(section);
            if (section is INotifyPropertyChanged npc)
                npc.PropertyChanged += OnSectionPropertyChanged;
        }
        HeaderTitle = section?.HeaderTitle;
        HeaderSubtitle = section?.HeaderSubtitle;
        IsSectionModalOpen = section?.IsModalOpen ?? false;
        IsSectionDropdownOpen = section?.IsDropdownOpen ?? false;
    }

    /// <summary>
    /// If the section has already been collected, the handler cannot be removed, but the reference
    /// is still cleared.
    /// </summary>
    private void DetachHeader()
    {
        if (_headerSource?.TryGetTarget(out var prev) == true && prev is INotifyPropertyChanged npc)
            npc.PropertyChanged -= OnSectionPropertyChanged;
        _headerSource = null;
    }

    /// <summary>
    /// Copies only the four header-related properties; any other change is ignored.
    /// </summary>
    private void OnSectionPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender is not IBaseShellViewModel source) return;

        if (e.PropertyName == nameof(IBaseShellViewModel.HeaderTitle))
            HeaderTitle = source.HeaderTitle;
        else if (e.PropertyName == nameof(IBaseShellViewModel.HeaderSubtitle))
            HeaderSubtitle = source.HeaderSubtitle;
        else if (e.PropertyName == nameof(IBaseShellViewModel.IsModalOpen))
            IsSectionModalOpen = source.IsModalOpen;
        else if (e.PropertyName == nameof(IBaseShellViewModel.IsDropdownOpen))
            IsSectionDropdownOpen = source.IsDropdownOpen;
    }
}
