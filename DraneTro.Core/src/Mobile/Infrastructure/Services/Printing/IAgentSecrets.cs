/*
 * Supplies fallback print-agent pieces: a permission request that always completes as granted
 * without asking, and a service host that reports unsupported and ignores start and stop.
 */
using System.Threading.Tasks;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

public sealed class NoPrintAgentPermissionsRequired : IPrintAgentPermissions {
    public Task<PrintAgentPermissionResult> RequestAsync() =>
        Task.FromResult(PrintAgentPermissionResult.Granted);
}

public sealed class UnsupportedPrintAgentServiceHost : IPrintAgentServiceHost {
    public bool IsSupported => false;
    public void Start() { }
    public void Stop() { }
}
