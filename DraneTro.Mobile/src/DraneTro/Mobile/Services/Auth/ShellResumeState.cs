/*
 * Holds a shell section that callers store and read back.
 */
using DraneTro.Mobile.ViewModels.Main;

namespace DraneTro.Mobile.Services.Auth;

public sealed class ShellResumeState : IShellResumeState
{
    public ShellSection? Section { get; set; }
}
