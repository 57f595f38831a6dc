using System.Threading.Tasks;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Persists the 6-digit PIN staff typed to open the Print Agent connection page so an agent
/// that restarts with no network still has the credentials to reconnect. Raw <c>string</c> blob,
/// exactly like <see cref="ISessionVault"/> / <see cref="IOfflineStaffListStorage"/>.
/// </summary>
public interface IAgentPinConnectionStorage
{
    /// <summary>Missing, unreadable and clear-failed all collapse to <c>null</c> (never throws).</summary>
    Task<string> ReadAsync();

    /// <summary>
    /// Takes the same raw JSON blob that ReadAsync returns, so both sides must agree on its format.
    /// </summary>
    Task WriteAsync(string json);
}
