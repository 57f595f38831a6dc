using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneTro.PrintAgent.Lan;

/// <summary>
/// The same-network contract shared by the waiter app and the PrintAgent's offline PIN
/// responder.
///
/// Transport is TCP on <see cref="TcpPort"/>, exchanging length-prefixed frames:
///
///   sealed := <see cref="Version"/>           // 1 byte
///             | <see cref="LanMessageKind"/>  // 1 byte — which envelope this is
///             | nonce                            // 12 bytes
///             | ciphertext                       // the JSON of the envelope, AES-GCM
///             | tag                              // 16 bytes
///
/// Key derivation: the venue key arrives as Base64; <see cref="DeriveKey"/> decodes it and runs
/// HKDF-SHA256 over the raw bytes.
/// </summary>
public static class LanPinProtocol
{
    public const int TcpPort = 9201;
    public const int DiscoveryPort = 9202;
    /// Layout generation, byte 0 of <see cref="Seal{T}"/>'s output.
    public const byte Version = 1;
    /// A frame longer than this is not a PIN envelope. Refused, not allocated.
    public const int MaxFrameBytes = 64 * 1024;

    private const int NonceBytes = 12;
    private const int TagBytes = 16;
    private const int HeaderBytes = 2; // version byte + kind byte

    /// The replay window: a sealed request older than this is rejected.
    public static readonly TimeSpan MaxClockSkew = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Both sides must use the same info bytes; any change yields a different key on every peer.
    /// </summary>
    private static readonly byte[] KeyInfo = Encoding.ASCII.GetBytes("DraneTro offline PIN v1");
    private static readonly byte[] AadPrefix = Encoding.ASCII.GetBytes("DRANETRO-LAN-PIN");

    /// <summary>Wire JSON: camelCase (the backend's convention), enums as their constant names.</summary>
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() },
    };

    /// <summary>
    /// HKDF(SHA-256, venueKey, 32 bytes, info = "DraneTro offline PIN v1"). <c>null</c> when the
    /// input is empty, not Base64, or decodes to fewer than 32 bytes.
    /// </summary>
    public static byte[]? DeriveKey(string? venueKeyBase64)
    {
        if (string.IsNullOrWhiteSpace(venueKeyBase64)) return null;
        try
        {
            var material = Convert.FromBase64String(venueKeyBase64);
            // Material shorter than 32 bytes is refused before HKDF runs.
            if (material.Length < 32) return null;
            return HKDF.DeriveKey(HashAlgorithmName.SHA256, material, outputLength: 32, salt: null, info: KeyInfo);
        }
        catch (FormatException)
        {
            return null;
        }
    }

    /// <summary>Seal <paramref name="message"/> for <paramref name="kind"/>.</summary>
    public static byte[] Seal<T>(byte[] key, LanMessageKind kind, T message)
    {
        // Serialise once, straight to UTF-8.
        var plain = JsonSerializer.SerializeToUtf8Bytes(message, Json);
        // For example, 100 bytes of JSON give a 2 + 12 + 100 + 16 = 130-byte envelope.
        var sealed_ = new byte[HeaderBytes + NonceBytes + plain.Length + TagBytes];
        sealed_[0] = Version;
        sealed_[1] = (byte)kind;
        Span<byte> nonce = sealed_.AsSpan(HeaderBytes, NonceBytes);
        // Each seal draws a new random nonce, because reusing a nonce under one AES-GCM key breaks
        // both confidentiality and the tag.
        RandomNumberGenerator.Fill(nonce);
        Span<byte> cipher = sealed_.AsSpan(HeaderBytes + NonceBytes, plain.Length);
        Span<byte> tag = sealed_.AsSpan(HeaderBytes + NonceBytes + plain.Length, TagBytes);
        using var aesGcm = new AesGcm(key, TagBytes);
        aesGcm.Encrypt(nonce, plain, cipher, tag, Aad(kind));
        return sealed_;
    }

    /// <summary>
    /// The inverse of <see cref="Seal{T}"/>. <c>null</c> when the envelope is malformed, the wrong
    /// version or kind, mistagged, or undecryptable —
    /// every one of those is an attacker argument to answer, so none of them throws.
    /// </summary>
    public static T? Open<T>(byte[] key, LanMessageKind kind, ReadOnlySpan<byte> sealedBytes) where T : class
    {
        // The smallest accepted envelope is 2 + 12 + 16 = 30 bytes. An empty ciphertext passes
        // this check and then fails as JSON, so it still returns null.
        if (sealedBytes.Length < HeaderBytes + NonceBytes + TagBytes) return null;
        // Version and kind are rejected here before any decryption; both are also bound into the
        // tag through Aad, so an altered header byte would fail Decrypt anyway.
        if (sealedBytes[0] != Version || sealedBytes[1] != (byte)kind) return null;

        var nonce = sealedBytes.Slice(HeaderBytes, NonceBytes);
        // For example, a 130-byte envelope carries 130 - 30 = 100 bytes of ciphertext.
        var cipherLen = sealedBytes.Length - HeaderBytes - NonceBytes - TagBytes;
        var cipher = sealedBytes.Slice(HeaderBytes + NonceBytes, cipherLen);
        var tag = sealedBytes.Slice(HeaderBytes + NonceBytes + cipherLen, TagBytes);

        // GCM ciphertext is the same length as its plaintext, so cipherLen sizes the output
        // exactly.
        var plain = new byte[cipherLen];
        try
        {
            using var aesGcm = new AesGcm(key, TagBytes);
            aesGcm.Decrypt(nonce, cipher, tag, plain, Aad(kind));
            return JsonSerializer.Deserialize<T>(plain, Json);
        }
        catch (Exception e) when (e is CryptographicException or JsonException)
        {
            return null;
        }
    }

    /// <summary>Both sides' clocks agree to within <see cref="MaxClockSkew"/> — the replay window.</summary>
    public static bool IsFresh(long sentAtUnixMs, DateTime nowUtc)
    {
        var sent = DateTimeOffset.FromUnixTimeMilliseconds(sentAtUnixMs).UtcDateTime;
        // Abs refuses timestamps too far in the future as well as too old, giving 60 s either
        // side.
        return Math.Abs((nowUtc - sent).TotalMilliseconds) <= MaxClockSkew.TotalMilliseconds;
    }

    /// <summary>A fresh request/response correlation id: 16 random bytes as hex.</summary>
    public static string NewId() => Convert.ToHexString(RandomNumberGenerator.GetBytes(TagBytes));

    public static async Task WriteFrameAsync(Stream stream, byte[] payload, CancellationToken ct)
    {
        var header = new byte[4];
        // The length prefix is 4 bytes, big-endian, and counts only the payload.
        BinaryPrimitives.WriteInt32BigEndian(header, payload.Length);
        await stream.WriteAsync(header, ct);
        await stream.WriteAsync(payload, ct);
        await stream.FlushAsync(ct);
    }

    /// <summary>Reads one frame; <c>null</c> on a clean close or an oversize header.</summary>
    public static async Task<byte[]?> ReadFrameAsync(Stream stream, CancellationToken ct)
    {
        var header = new byte[4];
        if (!await ReadExactlyAsync(stream, header, ct)) return null;
        var len = BinaryPrimitives.ReadInt32BigEndian(header);
        // A header with the high bit set reads as negative, so len <= 0 refuses it along with
        // zero. The cap keeps the allocation at no more than 64 KiB.
        if (len <= 0 || len > MaxFrameBytes) return null;
        var payload = new byte[len];
        return await ReadExactlyAsync(stream, payload, ct) ? payload : null;
    }

    private static async Task<bool> ReadExactlyAsync(Stream stream, byte[] buffer, CancellationToken ct)
    {
        var read = 0;
        while (read < buffer.Length)
        {
            var n = await stream.ReadAsync(buffer.AsMemory(read), ct);
            // A close part-way through a frame also returns false, so callers cannot tell it from
            // a clean close.
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    /// The envelope kind is authenticated, not merely read off the outside.
    private static byte[] Aad(LanMessageKind kind)
    {
        // The AAD is 15 prefix bytes, then version, then kind, 17 bytes in all, and it must match
        // byte for byte on both ends.
        var aad = new byte[AadPrefix.Length + 2];
        AadPrefix.CopyTo(aad, 0);
        aad[AadPrefix.Length] = Version;
        aad[AadPrefix.Length + 1] = (byte)kind;
        return aad;
    }
}

/// <param name="SentAt">Unix ms, checked against <see cref="LanPinProtocol.MaxClockSkew"/>.</param>
/// <param name="Id">Correlates the pairing so a stale response cannot answer a new prompt.</param>
public sealed record LanPingRequest(long SentAt, string Id);

/// <param name="AgentName">Shown in the waiter's agent list.</param>
/// <param name="HasList">A login list is downloaded, so person PIN sign-in can be offered.</param>
public sealed record LanPingResponse(string Id, string AgentName, bool HasList, int CanSignIn);

public sealed record LanPinCheckRequest(
    long SentAt, string Id, string DeviceId, string StaffId, string Pin);

public sealed record LanPinCheckResponse(
    string Id,
    LanPinOutcome Outcome,
    int AttemptsRemaining,
    JsonElement? User = null,
    DateTime? ExpiresAt = null);

public sealed record LanKitchenPrintRequest(
    long SentAt,
    string Id,
    string DeviceId,
    string OrderKey,
    IReadOnlyList<DraneTro.PrintAgent.Models.KitchenOrderData> Tickets);
