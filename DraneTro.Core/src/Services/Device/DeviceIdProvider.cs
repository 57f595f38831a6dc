/*
 * Returns a per-device identifier, cached in memory after the first call and kept under one
 * storage key, so it survives restarts; a new GUID is generated and saved only when storage holds
 * nothing usable.
 */
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Device;

/// <summary>
/// Stable per-device identifier, persisted in storage.
/// </summary>
public class DeviceIdProvider : IDeviceIdProvider
  {
  private readonly IStorageService _storage;
  private string? _deviceId;

  public DeviceIdProvider(IStorageService storage)
    {
    _storage = storage;
    }

  public string GetDeviceId()
    {
    if (!string.IsNullOrEmpty(_deviceId)) return _deviceId!;

    var stored = _storage.GetString("po_device_id", null);
    if (!string.IsNullOrWhiteSpace(stored))
      {
      _deviceId = stored;
      return _deviceId;
    }

    // "N" format gives 32 hex digits without hyphens.
    _deviceId = Guid.NewGuid().ToString("N");
    _storage.SetString("po_device_id", _deviceId);

    return _deviceId;
  }

  /// <summary>
  /// Replaces both cache and storage, so later GetDeviceId calls return this value.
  /// </summary>
  public void SetDeviceId(string deviceId)
    {
    _deviceId = deviceId;
    _storage.SetString("po_device_id", deviceId);
  }
  }
