/*
 * Wraps the shift-planning HTTP endpoints (planned shifts, schedule generation, time off and
 * staffing rules) in typed calls on an injected IApiClient. Each method builds a relative path,
 * adds any query parameters, and returns the client's ApiResult task without awaiting or
 * inspecting it. Every date filter goes through DateRange, which starts the query string with "?",
 * so any later parameter must be added with "&". Schedule generation spans several calls keyed by
 * a job id: start, poll progress, then read the result or cancel. The only state held is the
 * client.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

/// <summary>Shift planning — who's planned to work where and when.</summary>
public class ShiftPlanningService
{
    /// <summary>
    /// Route prefix for the id-based routes; several methods spell the full "/api/shift-planning"
    /// path out instead, so changing the prefix means editing both forms.
    /// </summary>
    private const string Base = "/api/shift-planning";

    /// <summary>
    /// Every request in this class goes through this client; the class adds nothing but path
    /// building.
    /// </summary>
    private readonly IApiClient _api;
    public ShiftPlanningService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<PlannedShiftDto>>> GetAllAsync(
        DateOnly from, DateOnly to, List<Guid>? userIds = null)
    {
        // DateRange already supplies the leading "?" with from and to, so the user filter below
        // must be appended with "&".
        var path = "/api/shift-planning" + DateRange(from, to);
        // A null list and an empty list both leave out the filter. Otherwise ids are joined with
        // commas in Guid's default format, e.g. two users give "&userIds=<guid>,<guid>".
        if (userIds != null && userIds.Count > 0)
            path += "&userIds=" + string.Join(",", userIds);
        return _api.GetAsync<List<PlannedShiftDto>>(path);
    }

    /// <summary>
    /// No user id is sent; the "/me" route leaves the choice of user to the server.
    /// </summary>
    public Task<ApiResult<List<PlannedShiftDto>>> GetMineAsync(DateOnly from, DateOnly to)
        => _api.GetAsync<List<PlannedShiftDto>>("/api/shift-planning/me" + DateRange(from, to));

    /// <summary>Saves a single shift and returns the validation result.</summary>
    public Task<ApiResult<PlanningValidationResult>> CreateAsync(CreatePlannedShiftRequest request)
        => _api.PostAsync<PlanningValidationResult>("/api/shift-planning", request);

    /// <summary>Creates several shifts in one call.</summary>
    public Task<ApiResult<PlanningValidationResult>> BatchCreateAsync(BatchCreatePlannedShiftsRequest request)
        => _api.PostAsync<PlanningValidationResult>("/api/shift-planning/batch", request);

    /// <summary>
    /// Returns the updated shift itself, whereas create, batch create and reassign return a
    /// PlanningValidationResult.
    /// </summary>
    public Task<ApiResult<PlannedShiftDto>> UpdateAsync(Guid id, UpdatePlannedShiftRequest request)
        => _api.PutAsync<PlannedShiftDto>($"{Base}/{id}", request);

    /// <summary>
    /// Moving uses its own "/move" sub-route on the shift id, separate from the general update.
    /// </summary>
    public Task<ApiResult<PlannedShiftDto>> MoveAsync(Guid id, MovePlannedShiftRequest request)
        => _api.PutAsync<PlannedShiftDto>($"{Base}/{id}/move", request);

    /// <summary>
    /// Unlike Update and Move, the reply is a validation result, so callers read violations rather
    /// than a changed shift.
    /// </summary>
    public Task<ApiResult<PlanningValidationResult>> ReassignAsync(Guid id, ReassignPlannedShiftRequest request)
        => _api.PutAsync<PlanningValidationResult>($"{Base}/{id}/reassign", request);

    /// <summary>
    /// Uses the non-generic DeleteAsync, which gives an ApiResult&lt;bool&gt; instead of a DTO.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"{Base}/{id}");

    /// <summary>Clear planning in a date range — optionally for one user only.</summary>
    public Task<ApiResult<int>> ClearRangeAsync(DateOnly from, DateOnly to, Guid? userId = null)
        => _api.DeleteAsync<int>(
            "/api/shift-planning/range" + DateRange(from, to)
            + (userId.HasValue ? $"&userId={userId}" : ""));

    /// <summary>Validates a batch of shifts and returns the violations.</summary>
    public Task<ApiResult<List<PlanningConstraintViolation>>> ValidateAsync(
        BatchCreatePlannedShiftsRequest request)
        => _api.PostAsync<List<PlanningConstraintViolation>>("/api/shift-planning/validate", request);

    // ========================================================================
    // SCHEDULE GENERATION (async job pattern)

    /// <summary>Starts a generation job. Poll GetGenerateProgressAsync for its
    /// progress, then call GetGenerateResultAsync to retrieve the outcome.</summary>
    public Task<ApiResult<bool>> StartGenerateAsync(GenerateScheduleRequest request)
        => _api.PostAsync("/api/shift-planning/generate", request);

    /// <summary>
    /// Reads progress for the given job id; per the StartGenerateAsync summary this is polled while
    /// the job runs.
    /// </summary>
    public Task<ApiResult<GenerationProgressDto>> GetGenerateProgressAsync(Guid jobId)
        => _api.GetAsync<GenerationProgressDto>($"/api/shift-planning/generate/progress/{jobId}");

    /// <summary>
    /// Fetches the generation outcome for the same job id used when polling progress.
    /// </summary>
    public Task<ApiResult<GenerateScheduleResult>> GetGenerateResultAsync(Guid jobId)
        => _api.GetAsync<GenerateScheduleResult>($"/api/shift-planning/generate/result/{jobId}");

    /// <summary>
    /// Cancel is a POST with a null body; only the job id in the path identifies what to stop.
    /// </summary>
    public Task<ApiResult<bool>> CancelGenerateAsync(Guid jobId)
        => _api.PostAsync($"/api/shift-planning/generate/cancel/{jobId}", null);

    // ========================================================================
    // TIME OFF

    /// <summary>List all time-off requests, optionally filtered to a date range.</summary>
    public Task<ApiResult<List<TimeOffRequestDto>>> GetTimeOffAsync(DateOnly? from = null, DateOnly? to = null)
    {
        var path = "/api/shift-planning/time-off";
        // The range is added only when at least one bound is given. A missing bound is widened to
        // DateOnly.MinValue or DateOnly.MaxValue, so a one-sided filter still goes out as a full
        // from/to pair.
        if (from.HasValue || to.HasValue)
        {
            var f = from ?? DateOnly.MinValue;
            var t = to ?? DateOnly.MaxValue;
            path += DateRange(f, t);
        }
        // With neither bound set, the bare time-off path is requested with no query string.
        return _api.GetAsync<List<TimeOffRequestDto>>(path);
    }

    /// <summary>
    /// Own requests come from the "/me" route; no user id is passed.
    /// </summary>
    public Task<ApiResult<List<TimeOffRequestDto>>> GetMyTimeOffAsync()
        => _api.GetAsync<List<TimeOffRequestDto>>("/api/shift-planning/time-off/me");

    /// <summary>
    /// Posts the caller's own request and returns the created time-off record.
    /// </summary>
    public Task<ApiResult<TimeOffRequestDto>> CreateTimeOffAsync(CreateTimeOffRequestDto request)
        => _api.PostAsync<TimeOffRequestDto>("/api/shift-planning/time-off", request);

    /// <summary>
    /// Posts to the "for-user" route with a ManagerCreateTimeOffRequest body, kept apart from the
    /// self-service create above.
    /// </summary>
    public Task<ApiResult<TimeOffRequestDto>> ManagerCreateTimeOffAsync(ManagerCreateTimeOffRequest request)
        => _api.PostAsync<TimeOffRequestDto>("/api/shift-planning/time-off/for-user", request);

    /// <summary>
    /// Approve sends no body (null); the id in the path is the only input, and the updated record
    /// comes back.
    /// </summary>
    public Task<ApiResult<TimeOffRequestDto>> ApproveTimeOffAsync(Guid id)
        => _api.PutAsync<TimeOffRequestDto>($"{Base}/time-off/{id}/approve", null);

    /// <summary>
    /// Same shape as approve: a null-body PUT on the "/reject" sub-route that returns the updated
    /// record.
    /// </summary>
    public Task<ApiResult<TimeOffRequestDto>> RejectTimeOffAsync(Guid id)
        => _api.PutAsync<TimeOffRequestDto>($"{Base}/time-off/{id}/reject", null);

    /// <summary>
    /// Deletes through the plain id route; ManagerDeleteTimeOffAsync below uses the same id with a
    /// "/for-user" suffix.
    /// </summary>
    public Task<ApiResult<bool>> DeleteTimeOffAsync(Guid id)
        => _api.DeleteAsync($"{Base}/time-off/{id}");

    /// <summary>
    /// Differs from DeleteTimeOffAsync only by the "/for-user" suffix on the path.
    /// </summary>
    public Task<ApiResult<bool>> ManagerDeleteTimeOffAsync(Guid id)
        => _api.DeleteAsync($"{Base}/time-off/{id}/for-user");

    // ========================================================================
    // STAFFING RULES

    public Task<ApiResult<List<StaffingRuleDto>>> GetStaffingRulesAsync()
        => _api.GetAsync<List<StaffingRuleDto>>("/api/shift-planning/staffing-rules");

    /// <summary>
    /// Create and update both return the stored rule, so callers can take server-side values from
    /// the reply.
    /// </summary>
    public Task<ApiResult<StaffingRuleDto>> CreateStaffingRuleAsync(CreateStaffingRuleRequest request)
        => _api.PostAsync<StaffingRuleDto>("/api/shift-planning/staffing-rules", request);

    /// <summary>
    /// PUT on the rule's id; turning a rule on or off goes through its own "/toggle" route instead.
    /// </summary>
    public Task<ApiResult<StaffingRuleDto>> UpdateStaffingRuleAsync(Guid id, UpdateStaffingRuleRequest request)
        => _api.PutAsync<StaffingRuleDto>($"/api/shift-planning/staffing-rules/{id}", request);

    /// <summary>Turns a staffing rule on or off.</summary>
    public Task<ApiResult<StaffingRuleDto>> SetStaffingRuleEnabledAsync(Guid id, bool isEnabled)
        => _api.PutAsync<StaffingRuleDto>($"/api/shift-planning/staffing-rules/{id}/toggle",
            new SetStaffingRuleEnabledRequest(isEnabled));

    /// <summary>
    /// Removes the rule by id and reports only success or failure as a bool result.
    /// </summary>
    public Task<ApiResult<bool>> DeleteStaffingRuleAsync(Guid id)
        => _api.DeleteAsync($"/api/shift-planning/staffing-rules/{id}");

    /// <summary>
    /// Formats both dates as yyyy-MM-dd under the invariant culture, so digits stay the same
    /// whatever the thread culture. The result begins with "?", so it must be the first query
    /// segment of any path it joins.
    /// </summary>
    private static string DateRange(DateOnly from, DateOnly to)
        => FormattableString.Invariant($"?from={from:yyyy-MM-dd}&to={to:yyyy-MM-dd}");
}
