using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

/// <summary>Typed client for the work-shift / clocking endpoints.</summary>
public class WorkShiftService
{
    private readonly IApiClient _api;

    public WorkShiftService(IApiClient api) { _api = api; }

    /// <summary>
    /// Returns the calling user's open shift. All routes under /me act on the caller, never on an
    /// id passed in.
    /// </summary>
    public Task<ApiResult<WorkShiftDto>> GetMyOpenAsync()
        => _api.GetAsync<WorkShiftDto>("/api/work-shifts/me/open");

    public Task<ApiResult<List<WorkShiftDto>>> GetMineAsync(DateTime? from = null, DateTime? to = null)
        => _api.GetAsync<List<WorkShiftDto>>("/api/work-shifts/me" + Range(from, to));

    public Task<ApiResult<List<PlannedShiftDto>>> GetMyScheduledAsync()
        => _api.GetAsync<List<PlannedShiftDto>>("/api/work-shifts/me/scheduled");

    /// <summary>
    /// Start, end and reconcile send no body, because the server acts on the caller's own shift.
    /// </summary>
    public Task<ApiResult<WorkShiftDto>> StartAsync()
        => _api.PostAsync<WorkShiftDto>("/api/work-shifts/me/start", null);

    public Task<ApiResult<WorkShiftDto>> EndAsync()
        => _api.PostAsync<WorkShiftDto>("/api/work-shifts/me/end", null);

    public Task<ApiResult<WorkShiftDto>> ReconcileAsync()
        => _api.PostAsync<WorkShiftDto>("/api/work-shifts/me/reconcile", null);

    /// <summary>Starts a period of the given type on the open shift.</summary>
    public Task<ApiResult<WorkShiftDto>> StartPeriodAsync(ShiftPeriodType type)
        => _api.PostAsync<WorkShiftDto>("/api/work-shifts/me/periods/start", new StartPeriodRequest(type));

    /// <summary>Ends the open period.</summary>
    public Task<ApiResult<WorkShiftDto>> EndPeriodAsync()
        => _api.PostAsync<WorkShiftDto>("/api/work-shifts/me/periods/end", null);

    /// <summary>
    /// Lists shifts for all staff, not just the caller, and takes the same optional date range as
    /// GetMineAsync.
    /// </summary>
    public Task<ApiResult<List<WorkShiftDto>>> GetAllAsync(DateTime? from = null, DateTime? to = null)
        => _api.GetAsync<List<WorkShiftDto>>("/api/work-shifts" + Range(from, to));

    /// <summary>
    /// Builds the optional date-range query. Only the date is sent and the time of day is dropped,
    /// so a 'to' of 5 March 14:30 goes out as to=2025-03-05. With neither bound the query is empty,
    /// and with only 'to' it reads ?to=...
    /// </summary>
    private static string Range(DateTime? from, DateTime? to)
    {
        var parts = new List<string>();
        // Formatting a nullable DateTime with a format string uses the underlying value's format,
        // in the invariant culture so the date is always Gregorian.
        if (from.HasValue) parts.Add(FormattableString.Invariant($"from={from:yyyy-MM-dd}"));
        if (to.HasValue) parts.Add(FormattableString.Invariant($"to={to:yyyy-MM-dd}"));
        return parts.Count == 0 ? string.Empty : "?" + string.Join("&", parts);
    }
}
