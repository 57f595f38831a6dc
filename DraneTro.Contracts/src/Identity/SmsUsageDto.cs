/*
 * Carries one month's SMS usage: a limit, segment count and message count.
 */
namespace DraneTro.Contracts.Identity;

public record SmsUsageDto(string Month, int Limit, int Segments, int Messages);
