using DraneTro.Api.Services;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.Services.OnlineOrdering;

/// <summary>
/// The restaurant's city, asked once per organization.
///
/// A failed answer is asked again on the next call, so a transient failure
/// does not stick, while a successful answer is kept.
/// </summary>
public sealed class VenueCity
{
    private readonly OnlineOrderService _online;
    private readonly IProfileService _profile;
    private Guid? _org;
    private Task<(bool Ok, string? City)>? _ask;

    public VenueCity(OnlineOrderService online, IProfileService profile)
    {
        _online = online;
        _profile = profile;
    }

    /// <summary>The answer already come back, or null (not asked yet, failed, or another org).</summary>
    public string? Known
        => _ask is { IsCompletedSuccessfully: true } && _org == _profile.CurrentUser?.OrganizationId
            ? _ask.Result.City
            : null;

    public async Task<string?> GetAsync()
    {
        var org = _profile.CurrentUser?.OrganizationId;
        if (org == null)
        {
            return null;
        }

        // Ask again when nothing was asked, the organization changed, or the last answer finished
        // with a failure. A task still running is shared, so concurrent callers make one request.
        if (_ask == null || _org != org || (_ask.IsCompletedSuccessfully && !_ask.Result.Ok))
        {
            _org = org;
            // The task is stored before it is awaited, so a second caller arriving meanwhile
            // reuses it instead of starting its own.
            _ask = AskAsync();
        }

        return (await _ask).City;
    }

    /// <summary>Drop the answer, so the next call fetches it again.</summary>
    public void Forget()
    {
        // Clearing the organization too means Known returns null until a new answer arrives.
        _ask = null;
        _org = null;
    }

    private async Task<(bool Ok, string? City)> AskAsync()
    {
        try
        {
            var meta = await _online.GetVenueCityAsync();
            // A blank or whitespace city counts as no city but still as a successful answer, so it
            // is kept and not asked again.
            return (meta.IsSuccess, !meta.IsSuccess || string.IsNullOrWhiteSpace(meta.Data?.City) ? null : meta.Data!.City!.Trim());
        }
        catch (Exception)
        {
            return (false, null);
        }
    }
}
