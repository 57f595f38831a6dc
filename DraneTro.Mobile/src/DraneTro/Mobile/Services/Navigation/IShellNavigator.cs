/*
 * Each request method pairs with an event carrying the ShellSection: one for switching section,
 * one for restarting.
 */
using System;
using DraneTro.Mobile.ViewModels.Main;

namespace DraneTro.Mobile.Services.Navigation
{
    public interface IShellNavigator
    {
        event Action<ShellSection> SectionRequested;
        void RequestSection(ShellSection section);
        event Action<ShellSection> RestartRequested;
        void RequestRestart(ShellSection section);
    }
}
