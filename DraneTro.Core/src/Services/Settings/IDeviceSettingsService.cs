/*
 * Per-device settings for auto-lock, locking on background, the biometric-unlock staff member and
 * language. Subscribers can listen to the Changed event, and the biometric check takes a staff id.
 */
using System;
using DraneTro.Core.Services.Auth;

namespace DraneTro.Core.Services.Settings;

public interface IDeviceSettingsService
{
    DeviceAutoLockMode AutoLockMode { get; set; }
    int AutoLockTimeoutSeconds { get; set; }
    bool LockOnBackground { get; set; }
    string BiometricUnlockStaffId { get; set; }
    string Language { get; set; }

    bool IsBiometricUnlockEnabledFor(string staffId);

    event Action Changed;
}
