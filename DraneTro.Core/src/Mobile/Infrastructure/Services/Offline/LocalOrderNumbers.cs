using System.Buffers;
using DraneTro.Core.Services.Offline;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Offline;

/// <summary>
/// Hands out displayable order numbers while the tablet has no internet.
///
/// The number is a prefix derived from this tablet's device id, followed by a
/// three-digit counter that restarts at 1 each day.
/// <para>Thread-safe.</para>
/// </summary>
public sealed class LocalOrderNumbers : ILocalOrderNumbers
{
    private readonly DraneTro.Lib.Services.IDeviceIdProvider _deviceIds;
    private readonly IStorageService _storage;

    // Digits and letters without look-alikes; three of them form the prefix.
    private const string PrefixAlphabet = "23456789BCDFGHJKLMNPQRSTVWXZ";
    private const int PrefixLength = 3;

    private readonly Lock _gate = new();
    private string? _prefix;

    public LocalOrderNumbers(DraneTro.Lib.Services.IDeviceIdProvider deviceIds, IStorageService storage)
    {
        _deviceIds = deviceIds;
        _storage = storage;
    }

    public string DevicePrefix => _prefix ??= BuildPrefix(_deviceIds.GetDeviceId());

    public string Next()
    {
        // The read, increment and write of the counter happen under one lock, so concurrent calls
        // never hand out the same number.
        using var _ = _gate.EnterScope();

        // The day is taken from local time, so the counter restarts at local midnight. Comparing
        // these strings detects the change of day.
        var today = DateTime.Now.ToString("yyyyMMdd");
        var lastDay = _storage.GetString("po_local_order_day", null);

        var seq = lastDay == today
            ? _storage.GetInt("po_local_order_seq", 0) + 1
            : 1;

        // The counter is stored before the day, so a change of day writes both values.
        _storage.SetInt("po_local_order_seq", seq);
        if (lastDay != today)
            _storage.SetString("po_local_order_day", today);

        // The D3 format pads to at least three digits and does not cut longer ones: sequence 7
        // gives "-007", and sequence 1234 stays "-1234".
        return $"{DevicePrefix}-{seq:D3}";
    }

    /// <summary>
    /// Three characters from <see cref="PrefixAlphabet"/>, drawn from a hash of
    /// the device id, least significant digit first.
    /// </summary>
    private static string BuildPrefix(string? deviceId)
    {
        if (string.IsNullOrWhiteSpace(deviceId))
            return "TMP"; // no device id yet

        // A base-31 rolling hash kept non-negative by the mask, so the modulo below always yields
        // a valid index.
        var code = 0;
        foreach (var ch in deviceId)
            code = unchecked((code * 31 + ch) & int.MaxValue);

        return string.Create(PrefixLength, code, static (span, seed) =>
        {
            foreach (ref var slot in span)
            {
                // Each step takes one base-28 digit; for example, a code of 30 gives the
                // characters at indexes 2 and 1.
                slot = PrefixAlphabet[seed % PrefixAlphabet.Length];
                seed /= PrefixAlphabet.Length;
            }
        });
    }
}
