using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent;

namespace DraneTro.PrintAgent.Services;

public class AgentApiClient
{
    private readonly HttpClient _http;
    private readonly ILogger<AgentApiClient> _logger;

    private string _baseUrl  = string.Empty;
    private string _agentKey = string.Empty;

    public AgentApiClient(HttpClient http, ILogger<AgentApiClient> logger)
    {
        _http   = http;
        _logger = logger;
    }

    public void Configure(string baseUrl, string agentKey)
    {
        _baseUrl  = baseUrl.TrimEnd('/') + "/";
        _agentKey = agentKey;
    }

    public void Reset()
    {
        _baseUrl  = string.Empty;
        _agentKey = string.Empty;
    }

    private string Url(string path) => _baseUrl + path;

    // -------------------------------------------------------------------------
    // Poll + Ack
    // -------------------------------------------------------------------------


    public async Task<PendingJob?> GetPendingAsync(
        CancellationToken ct,
        IReadOnlyList<string>? lanAddresses = null,
        int? lanPort = null)
    {
        try
        {
            // LAN details are sent only when there is at least one address and a port. A null or
            // empty list yields Count > 0 as false, so the query is left out.
            var lanQuery = (lanAddresses?.Count > 0 && lanPort.HasValue)
                ? $"&lanAddresses={Uri.EscapeDataString(string.Join(',', lanAddresses))}&lanPort={lanPort.Value}"
                : string.Empty;
            var response = await _http.GetAsync(Url($"api/print-jobs/pending?agentKey={_agentKey}&routesFiscalByPrinter=true{lanQuery}"), ct);

            // 204 is the normal "nothing to print" answer and is checked before
            // IsSuccessStatusCode, which would otherwise treat it as success and try to read an
            // empty body.
            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                _logger.LogDebug("GetPending — no jobs ({Status})", (int)response.StatusCode);
                return null;
            }

            if (!response.IsSuccessStatusCode)
            {
                _logger.LogWarning("GetPending — unexpected status {Status}", (int)response.StatusCode);
                return null;
            }

            var result = await response.Content.ReadFromJsonAsync<ApiResponse<PendingJob>>(JsonOpts, ct);
            if (result?.Data != null)
                _logger.LogInformation("GetPending — job {JobId} type={Type}", result.Data.Id, result.Data.Type);
            return result?.Data;
        }
        catch (OperationCanceledException)
        {
            throw; // propagate — normal shutdown
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "GetPending failed");
            return null;
        }
    }

    /// <summary>
    /// Atomically claims a pending job. Returns true if this agent is the sole owner.
    /// Returns false (silently) if another agent claimed it first (409) or on any network error.
    /// </summary>
    public async Task<bool> ClaimAsync(Guid jobId, CancellationToken ct)
    {
        try
        {
            // No body is sent; the claim is identified by the job id in the path. Any non-success
            // status, and any exception including cancellation, returns false so the job is
            // skipped.
            var response = await _http.PutAsync(Url($"api/print-jobs/{jobId}/claim?agentKey={_agentKey}"), null, ct);

            if (response.IsSuccessStatusCode)
            {
                _logger.LogDebug("Claim job {JobId} — {Status}", jobId, (int)response.StatusCode);
                return true;
            }

            // 409 Conflict = already claimed, 404 = not found — both mean skip this job
            _logger.LogWarning("Claim job {JobId} — rejected with {Status}", jobId, (int)response.StatusCode);
            return false;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Claim job {JobId} failed", jobId);
            return false;
        }
    }

    /// <summary>
    /// Errors are logged and swallowed, so the caller gets no signal that the completion was not
    /// recorded.
    /// </summary>
    public async Task CompleteAsync(Guid jobId, string? fiscalNumber, string? deviceUniqueNumber, CancellationToken ct)
    {
        try
        {
            // The body is sent only when at least one fiscal value exists. A plain job completes
            // with an empty PUT.
            var body = fiscalNumber != null || deviceUniqueNumber != null
                ? JsonContent.Create(new { fiscalNumber, deviceUniqueNumber })
                : null;
            var response = await _http.PutAsync(Url($"api/print-jobs/{jobId}/complete?agentKey={_agentKey}"), body, ct);
            if (response.IsSuccessStatusCode)
            {
                _logger.LogInformation("Complete ack job {JobId} — {Status} fiscalNr={Nr}", jobId, (int)response.StatusCode, fiscalNumber ?? "—");
                return;
            }

            _logger.LogWarning("Complete ack job {JobId} — backend returned {Status}", jobId, (int)response.StatusCode);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Complete job {JobId} failed", jobId);
            // Non-fatal
        }
    }

    /// <summary>
    /// Like CompleteAsync, failures to report are logged and swallowed. Cancellation is not
    /// rethrown here either.
    /// </summary>
    public async Task FailAsync(Guid jobId, string errorMessage, CancellationToken ct)
    {
        try
        {
            var body = JsonContent.Create(new { errorMessage });
            var response = await _http.PutAsync(Url($"api/print-jobs/{jobId}/fail?agentKey={_agentKey}"), body, ct);
            if (response.IsSuccessStatusCode)
            {
                _logger.LogInformation("Fail ack job {JobId} — {Status} | reason: {Error}", jobId, (int)response.StatusCode, errorMessage);
                return;
            }

            _logger.LogWarning("Fail ack job {JobId} — backend returned {Status} | reason: {Error}", jobId, (int)response.StatusCode, errorMessage);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Fail job {JobId} failed", jobId);
        }
    }

    // -------------------------------------------------------------------------
    // Agent Commands (printer queue management)
    // -------------------------------------------------------------------------

    /// <summary>True when the last commands poll was refused with 401: the backend no longer knows this agent's key.</summary>
    public bool Unauthorized { get; private set; }

    /// <summary>
    /// Fetches pending agent commands from the backend.
    /// Returns (null, false) on 204/network error.
    /// Returns (null, true) if no commands are pending.
    /// Returns (dto, true) if commands are present.
    /// </summary>
    public async Task<(AgentCommandsDto? Data, bool Success)> GetCommandsAsync(CancellationToken ct)
    {
        try
        {
            var response = await _http.GetAsync(Url($"api/printers/agent-commands?agentKey={_agentKey}"), ct);
            Unauthorized = response.StatusCode == HttpStatusCode.Unauthorized;
            // Every non-success status, including errors, maps to Success=false. A 2xx answer
            // whose wrapper holds null Data maps to (null, true).
            if (!response.IsSuccessStatusCode)
                return (null, false);

            var wrapper = await response.Content.ReadFromJsonAsync<ApiResponse<AgentCommandsDto>>(JsonOpts, ct);
            if (wrapper == null)
                return (null, false);

            var data = wrapper.Data;
            return data == null ? (null, true) : (data, true);
        }
        catch (OperationCanceledException)
        {
            throw; // propagate — normal shutdown
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "GetCommands failed");
            // Return success=false so caller does NOT clear cache
            return (null, false);
        }
    }

    /// <summary>
    /// Posts a raw scan result JSON to the backend.
    /// The JSON is already serialised by the caller — no further encoding needed.
    /// </summary>
    public async Task PostScanResultAsync(string resultJson, CancellationToken ct)
    {
        try
        {
            // The already-serialised JSON is wrapped as a string property, so the backend receives
            // it as an escaped string, not as a nested object.
            var content  = JsonContent.Create(new { resultJson });
            var response = await _http.PostAsync(Url($"api/printers/agent-scan-result?agentKey={_agentKey}"), content, ct);
            if (!response.IsSuccessStatusCode)
                _logger.LogWarning("PostScanResult — backend returned {Status}", (int)response.StatusCode);
        }
        catch (OperationCanceledException)
        {
            throw; // propagate — normal shutdown
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "PostScanResult failed");
        }
    }

    // -------------------------------------------------------------------------
    // Offline PIN roster
    // -------------------------------------------------------------------------

    /// <summary>
    /// Fetches the offline PIN roster. Returns (Failed, null) on any error — caller
    /// must keep its cached roster intact. Returns (NotEnabled, null) when the backend
    /// answers 403. Returns (Ok, download) on success (entries may be empty when the
    /// venue has no active staff, which means "no offline login on this venue right now").
    /// </summary>
    public async Task<(OfflineRosterSyncResult Result, Models.OfflineStaffDownload? Download)> GetOfflineStaffListAsync(CancellationToken ct)
    {
        try
        {
            var response = await _http.GetAsync(Url($"api/printers/agent-offline-staff-list?agentKey={_agentKey}"), ct);
            // 403 is checked before the general success test so that "feature disabled for this
            // venue" is kept apart from a transient failure. Callers treat Failed as "keep cache"
            // and NotEnabled differently.
            if (response.StatusCode == HttpStatusCode.Forbidden)
                return (OfflineRosterSyncResult.NotEnabled, null);
            if (!response.IsSuccessStatusCode)
                return (OfflineRosterSyncResult.Failed, null);

            var payload = await response.Content.ReadFromJsonAsync<ApiResponse<OfflineStaffListWire>>(JsonOpts, ct);
            var data    = payload?.Data;
            if (data is null)
                return (OfflineRosterSyncResult.Failed, null);

            var entries = new List<OfflinePinEntry>();
            foreach (var e in data.Entries ?? [])
            {
                // Entries whose user payload is not a JSON object, or that carry no PIN hash, are
                // skipped rather than failing the whole roster, so one bad entry never discards
                // the rest.
                if (e.User.ValueKind != JsonValueKind.Object || string.IsNullOrEmpty(e.PinHash)) continue;
                var user = JsonSerializer.Deserialize<OfflineStaffUserWire>(e.User, JsonOpts);
                var id   = user?.StaffId;
                // An entry without a staff id cannot be matched to a login, so it is dropped. The
                // null check here is what makes the user! dereference below hold.
                if (string.IsNullOrEmpty(id)) continue;
                // The user element is cloned because a JsonElement is tied to the JsonDocument it
                // was read from. The clone lets the entry outlive this deserialisation.
                entries.Add(new OfflinePinEntry(
                    id,
                    $"{user!.FirstName} {user.LastName}".Trim(),
                    System.DateTime.SpecifyKind(e.ExpiresAt, DateTimeKind.Utc),
                    e.PinHash,
                    e.User.Clone(),
                    e.FailedAttempts));
            }
            // An empty entries list still counts as Ok, which means no offline login on this venue
            // right now. Only Failed tells the caller to keep its cached roster.
            return (OfflineRosterSyncResult.Ok, new Models.OfflineStaffDownload(entries, data.VenueKey));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "GetOfflineStaffList failed");
            return (OfflineRosterSyncResult.Failed, null);
        }
    }

    /// <summary>
    /// Best-effort push of offline PIN entry reports (successes + wrong guesses)
    /// to the backend. Returns true if the backend acknowledged the upload; false
    /// if it should be retried later. Only cancellation is propagated.
    /// </summary>
    public async Task<bool> ReportOfflinePinAttemptsAsync(
        IReadOnlyList<AttemptReport> reports, CancellationToken ct)
    {
        // An empty batch is reported as acknowledged without a request, so callers can clear their
        // queue without a round trip.
        if (reports.Count == 0) return true;
        try
        {
            var response = await _http.PostAsJsonAsync(
                Url($"api/printers/agent-offline-pin-attempts?agentKey={_agentKey}"),
                new { reports }, JsonOpts, ct);
            if (response.IsSuccessStatusCode) return true;
            _logger.LogWarning("ReportOfflinePinAttempts — backend returned {Status}", (int)response.StatusCode);
            return false;
        }
        // A timed-out upload is not a cancellation: it returns false so the reports are put back.
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "ReportOfflinePinAttempts failed");
            return false;
        }
    }

    // -------------------------------------------------------------------------
    // JSON options — case-insensitive for backend compatibility
    // -------------------------------------------------------------------------

    private static readonly System.Text.Json.JsonSerializerOptions JsonOpts = new()
    {
        PropertyNameCaseInsensitive = true,
        Converters                  = { new JsonStringEnumConverter() },
    };

    /// <summary>
    /// Unlike the other getters, cancellation here is caught and returns null, the same as a failed
    /// request.
    /// </summary>
    public async Task<AgentConfigDto?> GetAgentConfigAsync(CancellationToken ct)
    {
        try
        {
            _logger.LogDebug("GetAgentConfig — requesting agent config");
            var response = await _http.GetAsync(Url($"api/printers/agent-config?agentKey={_agentKey}"), ct);
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogWarning("GetAgentConfig — backend returned {Status}", (int)response.StatusCode);
                return null;
            }
            var content = await response.Content.ReadFromJsonAsync<ApiResponse<AgentConfigDto>>(JsonOpts, ct);
            var cfg     = content?.Data;
            if (cfg != null)
                _logger.LogInformation("GetAgentConfig — fiscal={Fiscal}/{FConn} kitchen={KitchenCount}",
                    cfg.FiscalVendor ?? "none", cfg.FiscalConnectionType ?? "—", cfg.KitchenPrinters.Count);
            return content?.Data;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetAgentConfig failed");
            return null;
        }
    }

    // -------------------------------------------------------------------------
    // Wire-format DTOs for offline PIN
    // -------------------------------------------------------------------------

    private sealed record OfflineStaffListWire(
        DateTime GeneratedAt,
        List<OfflineStaffEntryWire>? Entries,
        string? VenueKey);

    /// <summary>
    /// FailedAttempts and ExpiresAt are value types, so when they are absent from the wire they
    /// default to 0 and DateTime.MinValue rather than failing.
    /// </summary>
    private sealed record OfflineStaffEntryWire(
        JsonElement User,
        string PinHash,
        DateTime ExpiresAt,
        int FailedAttempts);

    private sealed record OfflineStaffUserWire(
        string StaffId,
        string? FirstName,
        string? LastName);
}
