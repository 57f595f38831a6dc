using System.Threading;
using System.Threading.Tasks;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Resolves the worker's <see cref="PrintLayout"/>.
/// </summary>
public interface IPrintLayoutSource
{
    /// <summary>
    /// Returns the freshest available layout.
    /// </summary>
    Task<PrintLayout> GetAsync(CancellationToken ct = default);
}
