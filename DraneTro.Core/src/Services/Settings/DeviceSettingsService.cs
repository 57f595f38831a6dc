using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Settings;

/// <summary>
/// Reads/writes the per-device operator-facing settings through
/// <see cref="IStorageService"/>. Raises <see cref="IDeviceSettingsService.Changed"/>
/// synchronously after every persisted change.
/// </summary>
public sealed class DeviceSettingsService : IDeviceSettingsService
{
    private IStorageService storage;

    public DeviceSettingsService(IStorageService storage)
    {
        this.storage = storage;
    }

    public event Action? Changed;

    /// <summary>Default auto-lock timeout for a fresh install.</summary>
    public const int DefaultTimeoutSeconds = 30;

    /// <summary>Floor for <see cref="AutoLockTimeoutSeconds"/> — below this the gate is unusable.</summary>
    public const int MinimumTimeoutSeconds = 10;

    public DeviceAutoLockMode AutoLockMode
    {
        get
        {
            // Without a stored mode, derive it from the older enabled flag:
            // disabled maps to organization, enabled maps to custom.
            int raw = storage.GetInt("device_autolock_mode", -1);
            // A stored number outside the enum, or the -1 sentinel for absent, falls through to
            // the legacy flag.
            if (Enum.IsDefined(typeof(DeviceAutoLockMode), raw))
                return (DeviceAutoLockMode)raw;
            if (!storage.GetBool("device_autolock_enabled", false))
                return DeviceAutoLockMode.Organization;
            return DeviceAutoLockMode.Custom;
        } 
        // Compares against the derived mode, so writing the value already implied by the legacy
        // flag persists nothing and raises no Changed.
        set => Set("device_autolock_mode", (int)value, (int)AutoLockMode, storage.SetInt);
    }

    public int AutoLockTimeoutSeconds
    {
        // Clamped on read too, so a stored value below 10, e.g. 5, reads back as 10.
        get => Math.Max(MinimumTimeoutSeconds, storage.GetInt("device_autolock_timeout", DefaultTimeoutSeconds));
        // Compares the clamped value with the clamped current one; setting 3 when 10 is effective
        // writes nothing.
        set => Set("device_autolock_timeout", Math.Max(MinimumTimeoutSeconds, value), AutoLockTimeoutSeconds, storage.SetInt);
    }

    public bool LockOnBackground
    {
        get => storage.GetBool("device_lock_on_background", false);
        set => Set("device_lock_on_background", value, LockOnBackground, storage.SetBool);
    }

    public string? BiometricUnlockStaffId
    {
        get => storage.GetString("device_biometric_staff");
        // Goes through SetString, so null or empty clears the stored staff id.
        set => Set("device_biometric_staff", value, BiometricUnlockStaffId, storage.SetString);
    }

    public string? Language
    {
        get => storage.GetString("app_language");
        set => Set("app_language", value, Language, storage.SetString);
    }

    public bool IsBiometricUnlockEnabledFor(string? staffId) =>
        !string.IsNullOrEmpty(staffId) && BiometricUnlockStaffId == staffId;

    /// <summary>
    /// Writes and raises Changed only when the value differs from what the getter currently
    /// reports.
    /// </summary>
    private void Set<T>(string key, T value, T current, Action<string, T> write)
    {
        if (EqualityComparer<T>.Default.Equals(value, current))
            return;

        write(key, value);
        Changed?.Invoke();
    }
}
