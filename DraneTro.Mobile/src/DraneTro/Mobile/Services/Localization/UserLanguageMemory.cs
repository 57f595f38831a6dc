using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Services.Localization;

/// <summary>
/// The language each login chose, kept on this machine, per user, so logging
/// in again restores it.
/// </summary>
public static class UserLanguageMemory
{
    /// <summary>
    /// The Guid is written with the N format, 32 digits with no hyphens, so the key is the same for
    /// every run.
    /// </summary>
    private static string Key(Guid userId) => $"po_user_language_{userId:N}";

    /// <summary>
    /// An empty stored value reads as null, the same as none stored or no user.
    /// </summary>
    public static string? Get(IStorageService storage, Guid? userId) =>
        userId is { } id && storage.GetString(Key(id)) is { Length: > 0 } language
            ? language
            : null;

    public static void Set(IStorageService storage, Guid? userId, string? language)
    {
        if (userId is not { } id)
            return;
        // Null or empty clears the memory instead of storing an empty language.
        if (string.IsNullOrEmpty(language))
        {
            storage.Remove(Key(id));
            return;
        }
        storage.SetString(Key(id), language);
    }
}
