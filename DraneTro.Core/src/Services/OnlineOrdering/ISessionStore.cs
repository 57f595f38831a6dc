namespace DraneTro.Core.Services.OnlineOrdering;

/// <summary>
/// A guest's session storage: string values by key; a missing key reads as null.
/// </summary>
public interface ISessionStore
{
    Task<string?> GetAsync(string key);
    Task SetAsync(string key, string value);
}
