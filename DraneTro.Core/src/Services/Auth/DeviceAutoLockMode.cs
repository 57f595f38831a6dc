/*
 * Device auto-lock choice; explicit numbers keep each value fixed.
 */
namespace DraneTro.Core.Services.Auth;

public enum DeviceAutoLockMode
{
    Organization = 0,
    Custom = 1,
    Never = 2,
}
