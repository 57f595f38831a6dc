/*
 * HTTP header name constant; being const, consumers embed it at compile time.
 */
namespace DraneTro.Contracts.Identity;

public static class DeviceHeaders
{
    public const string DeviceId = "X-Device-Id";
}
