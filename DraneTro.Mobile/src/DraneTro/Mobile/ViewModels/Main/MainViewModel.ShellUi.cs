/*
 * Handles the sidebar drawer commands and gestures, the lock and unlock cycle, and logout
 * confirmation. Lock asks the coordinator to lock, OnLocked clears the shell and hides the section
 * view, and ResumeAfterUnlockAsync refreshes bindings and opens a section again.
 */
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Services.Navigation;

namespace DraneTro.Mobile.ViewModels.Main;

public partial class MainViewModel
{
    [RelayCommand]
    private void ToggleSidebar()
    {
        // A pinned sidebar has no drawer to toggle.
        if (IsSidebarPinned) return;
        // Opening the drawer resets it to the current section's menu group.
        if (!IsSidebarOpen) OpenMenu = MenuOf(CurrentSection);
        IsSidebarOpen = !IsSidebarOpen;
    }

    [RelayCommand]
    private void OpenRegisterMenu() => OpenMenu = DrawerMenu.Register;

    [RelayCommand]
    private void OpenSettingsMenu() => OpenMenu = DrawerMenu.Settings;

    [RelayCommand]
    private void CloseSubmenu() => OpenMenu = DrawerMenu.Main;

    [RelayCommand]
    private void CloseSidebar() => IsSidebarOpen = false;

    [RelayCommand]
    private void TapSidebarBlank()
    {
        // On a pinned sidebar that no modal is blocking, a tap on blank space toggles collapse.
        if (IsSidebarPinned && !IsPinnedSidebarBlocked)
            ToggleSidebarCollapsed();
    }

    /// <summary>
    /// On a pinned sidebar, a left swipe collapses and a right swipe expands; for example,
    /// collapsed false with toLeft true toggles to collapsed. On an unpinned sidebar, only a left
    /// swipe over an open drawer does anything, and it closes the drawer.
    /// </summary>
    public void SwipeSidebar(bool toLeft)
    {
        if (IsSidebarPinned)
        {
            if (!IsPinnedSidebarBlocked
                && IsSidebarCollapsed != toLeft) ToggleSidebarCollapsed();
        }
        else if (toLeft && IsSidebarOpen)
            CloseSidebar();
    }

    /// <summary>
    /// Closes all open overlays and the pending leave, stops the inactivity timer, stops following
    /// the header and hides the section view.
    /// </summary>
    public void OnLocked()
    {
        _isLocked = true;
        IsSidebarOpen = false;
        IsLogoutConfirmVisible = false;
        StayOnSection();
        userActivity.Stop();

        FollowHeader(null);
        NavigationService!.HideShellView();
    }

    public async Task ResumeAfterUnlockAsync(ShellSection section, Guid? payOrderId)
    {
        _isLocked = false;
        // An empty property name raises a change notice for every binding, so permissions and user
        // details are read again.
        OnPropertyChanged(string.Empty);
        // Cleared so NavigateToAsync reopens the section even if it is the same as CurrentSection.
        _sectionOpened = false;
        await NavigateToAsync(section, payOrderId);
    }

    [RelayCommand]
    private async Task Lock()
    {
        IsSidebarOpen = false;
        IsLogoutConfirmVisible = false;
        StayOnSection();

        authenticationService.Lock();

        // The coordinator's LockAsync is expected to lead to OnLocked through the shell lock.
        await Coordinator.Instance.LockAsync();
    }

    [RelayCommand]
    private void ShowLogoutConfirm()
    {
        IsSidebarOpen = false;
        IsLogoutConfirmVisible = true;
    }

    [RelayCommand]
    private void CancelLogout() => IsLogoutConfirmVisible = false;

    [RelayCommand]
    private async Task ConfirmLogout()
    {
        // IsBusy blocks a second logout while one is running.
        if (IsBusy) return;

        try
        {
            IsBusy = true;

            await authenticationService.LogoutAsync();

            // Hidden only after LogoutAsync succeeds; if it throws, the confirmation stays visible
            // and the finally block still clears IsBusy.
            IsLogoutConfirmVisible = false;

            await Coordinator.Instance.SignedOutAsync();

        }
        finally
        {
            IsBusy = false;
        }
    }
}
