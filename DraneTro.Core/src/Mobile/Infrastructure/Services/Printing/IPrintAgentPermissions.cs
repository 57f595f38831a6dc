using System.Threading.Tasks;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Runtime permission prompt for the worker Print Agent service.
/// </summary>
public interface IPrintAgentPermissions
{
    /// <summary>Prompts for what the current platform needs and reports the outcome.</summary>
    Task<PrintAgentPermissionResult> RequestAsync();
}
