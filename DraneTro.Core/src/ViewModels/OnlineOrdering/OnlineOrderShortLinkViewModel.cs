using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>
/// VM untuk halaman /order/q/{slug}/{code} — resolve short code → redirect ke status page.
///
/// Flow:
///  1. Page baca slug & code dari URL
///  2. VM panggil ResolveShortLinkAsync → dapat token
///  3. Page redirect ke status page dengan token
///
/// Kalau code invalid/expired/exhausted → tampilkan error + tombol buka menu.
/// </summary>
public partial class OnlineOrderShortLinkViewModel(PublicOnlineOrderService api) : ObservableObject
{
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private bool _notFound;

    /// <summary>
    /// Resolve short link dan kembalikan path status page untuk di-redirect.
    /// Return null kalau gagal.
    /// </summary>
    public async Task<string?> ResolveAsync(string slug, string code)
    {
        // Both flags are reset first so a repeated call does not show a stale error while loading.
        IsLoading = true;
        NotFound = false;

        // A blank slug or code skips the API call and ends as not found; both are trimmed before
        // the call.
        var result = string.IsNullOrWhiteSpace(slug) || string.IsNullOrWhiteSpace(code)
            ? null
            : await api.ResolveShortLinkAsync(slug.Trim(), code.Trim());
        IsLoading = false;

        // Success alone is not enough; a null or empty token also counts as not found, so the page
        // never redirects without a token.
        if (result is { IsSuccess: true, Data.Token.Length: > 0 } data)
        {
            // Langsung ke status page dengan token
            return OnlineOrderPage.StatusPath(slug.Trim(), data.Data!.Token, false);
        }

        NotFound = true;
        return null;
    }
}
