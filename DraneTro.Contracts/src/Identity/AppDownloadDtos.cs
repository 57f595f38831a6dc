using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>Body for the public, anonymous download-click beacon.</summary>
public record RecordAppDownloadRequest(
    [Required] string Version,
    int Build,
    AppDownloadSource Source,
    DevicePlatform Platform);

/// <summary>One row of the recorded-downloads list (admin view).</summary>
public record AppDownloadDto(
    Guid Id,
    Guid? OrganizationId,
    string? OrganizationName,
    Guid? UserId,
    string? UserName,
    string Version,
    int Build,
    AppDownloadSource Source,
    DevicePlatform Platform,
    DateTime CreatedAt);

/// <summary>
/// One aggregate row — a merchant (or the anonymous bucket, when null) with
/// its count and most recent download timestamp.
/// </summary>
public record AppDownloadSummaryDto(
    Guid? OrganizationId,
    int Count,
    DateTime LastDownloadAt);
