/*
 * Fetches the latest download details for one target platform, exposes them as display-ready
 * properties, and records downloads against them. LoadAsync runs its fetch at most once, guarded
 * by IsLoading and HasLoaded, and assigning Info raises change notifications for every property
 * derived from it. Changing Target afterwards does not refetch, because HasLoaded stays true.
 * RecordDownloadAsync only reports once Info is loaded.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Lib.Services;

namespace DraneTro.Core.ViewModels;

public partial class AppDownloadViewModel : ObservableObject
{
    private readonly IAppDownloadService _downloads;
    private readonly AppDownloadTrackingService _tracking;

    public AppDownloadViewModel(IAppDownloadService downloads, AppDownloadTrackingService tracking)
    {
        _downloads = downloads;
        _tracking = tracking;
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsAvailable), nameof(Version),
        nameof(Build), nameof(SizeMegabytes), nameof(ReleasedAt), nameof(DownloadUrl), nameof(FileName))]
    private AppDownloadInfo? _info;

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private bool _hasLoaded;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsWindows), nameof(ShowsQr))]
    private AppDownloadTarget _target = AppDownloadTarget.Android;

    public bool IsWindows => Target == AppDownloadTarget.Windows;

    public bool ShowsQr => Target == AppDownloadTarget.Android;

    public bool IsAvailable => Info is not null;

    public string Version => Info?.Version ?? string.Empty;

    public int Build => Info?.Build ?? 0;

    public string DownloadUrl => Info?.Url ?? string.Empty;

    public string FileName => Info?.FileName ?? string.Empty;

    /// <summary>
    /// Bytes become megabytes rounded to one decimal: 1,572,864 bytes gives 1.5, and 52,428,800
    /// gives 50.0.
    /// </summary>
    public double SizeMegabytes => Info is null ? 0 : Math.Round(Info.SizeBytes / 1024.0 / 1024.0, 1);

    public DateTimeOffset? ReleasedAt => Info?.ReleasedAt;

    public async Task<bool> RecordDownloadAsync(AppDownloadSource source)
    {
        if (Info is null)
        {
            return false;
        }
        // Any target other than Windows is recorded as Android.
        var platform = IsWindows ? DevicePlatform.Windows : DevicePlatform.Android;
        var result = await _tracking.RecordAsync(new RecordAppDownloadRequest(Version, Build, source, platform));
        return result.IsSuccess;
    }

    public async Task LoadAsync()
    {
        if (HasLoaded || IsLoading)
        {
            return;
        }
        IsLoading = true;
        try
        {
            Info = await _downloads.GetLatestAsync(Target);
        }
        finally
        {
            IsLoading = false;
            // Set in finally, so a failed fetch also counts as loaded and later calls return at
            // once, while the exception still reaches the caller.
            HasLoaded = true;
        }
    }
}
