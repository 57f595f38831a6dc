/*
 * Requires a device name; model, OS and app version default to null when omitted.
 */
namespace DraneTro.Contracts.Identity;

public record UpdateDeviceRequest(
    string DeviceName,
    string? DeviceModel = null,
    string? OsVersion = null,
    string? AppVersion = null
);
