/*
 * Describes release metadata for downloadable app builds and the contract for fetching the newest
 * build for a platform.
 */
namespace DraneTro.Lib.Services;

public enum AppDownloadTarget
{
    Android = 1,
    Windows = 2
}

public sealed record AppDownloadInfo(
  string Version,
  int Build,
  string FileName,
  string Url,
  string VersionedUrl,
  long SizeBytes,
  string Sha256,
  DateTimeOffset ReleasedAt);

public interface IAppDownloadService
{
    /// <summary>
    /// Uses Android when no target is passed, and the result may be null.
    /// </summary>
    Task<AppDownloadInfo?> GetLatestAsync(AppDownloadTarget target = AppDownloadTarget.Android);
}
