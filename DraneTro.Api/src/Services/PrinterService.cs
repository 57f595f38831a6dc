/*
 * Wraps the printer-related REST endpoints behind typed async methods. These cover printer
 * configurations, organization print settings and logo, print jobs, fiscal day closing, printer
 * agents, KDS station assignments, autonomous terminals and agent commands. Each method makes
 * exactly one call on the injected IApiClient and returns that task without awaiting or changing
 * it. The only state is that client, and the class enforces no order between calls.
 */
using System.Net.Http;
using DraneTro.Api.Core;
using DraneTro.Contracts.Printer;

namespace DraneTro.Api.Services;

public class PrinterService(IApiClient api)
{
    private readonly IApiClient _api = api;

    public Task<ApiResult<List<PrinterConfigDto>>> GetAllAsync()
        => _api.GetAsync<List<PrinterConfigDto>>("/api/printers");

    public Task<ApiResult<PrinterConfigDto>> CreateAsync(CreatePrinterConfigRequest request)
        => _api.PostAsync<PrinterConfigDto>("/api/printers", request);

    public Task<ApiResult<PrinterConfigDto>> UpdateAsync(Guid id, UpdatePrinterConfigRequest request)
        => _api.PutAsync<PrinterConfigDto>($"/api/printers/{id}", request);

    /// <summary>
    /// The non-generic DeleteAsync yields an ApiResult&lt;bool&gt; in place of a response body.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/printers/{id}");

    /// <summary>
    /// Posts with a null body, using the non-generic PostAsync overload, so the result is only a
    /// bool.
    /// </summary>
    public Task<ApiResult<bool>> TestAsync(Guid id)
        => _api.PostAsync($"/api/printers/{id}/test", null);

    // Organization Print Settings
    public Task<ApiResult<OrgPrintSettingsDto>> GetSettingsAsync()
        => _api.GetAsync<OrgPrintSettingsDto>("/api/printers/settings");

    public Task<ApiResult<OrgPrintSettingsDto>> UpdateSettingsAsync(UpdateOrgPrintSettingsRequest request)
        => _api.PutAsync<OrgPrintSettingsDto>("/api/printers/settings", request);

    /// <summary>
    /// The caller builds the multipart form, including the file part, and it is forwarded to
    /// PostFormAsync unchanged; the updated settings come back.
    /// </summary>
    public Task<ApiResult<OrgPrintSettingsDto>> UploadLogoAsync(MultipartFormDataContent form)
        => _api.PostFormAsync<OrgPrintSettingsDto>("/api/printers/settings/logo", form);

    public Task<ApiResult<bool>> DeleteLogoAsync()
        => _api.DeleteAsync("/api/printers/settings/logo");

    // Print Jobs
    public Task<ApiResult<PrintJobDto>> CreatePrintJobAsync(CreatePrintJobRequest request)
        => _api.PostAsync<PrintJobDto>("/api/print-jobs", request);

    /// <summary>
    /// The Guid goes into the query string unescaped; its default text form holds only hex digits
    /// and hyphens, e.g. orderId=3f2504e0-4f89-11d3-9a0c-0305e82c3301.
    /// </summary>
    public Task<ApiResult<List<PrintJobDto>>> GetJobsByOrderAsync(Guid orderId)
        => _api.GetAsync<List<PrintJobDto>>($"/api/print-jobs?orderId={orderId}");

    public Task<ApiResult<PrintJobDto>> GetJobByIdAsync(Guid jobId)
        => _api.GetAsync<PrintJobDto>($"/api/print-jobs/{jobId}");

    // Fiscal Day
    public Task<ApiResult<FiscalDayStatusDto>> GetFiscalDayStatusAsync()
        => _api.GetAsync<FiscalDayStatusDto>("/api/fiscal/day-status");

    /// <summary>
    /// The request is optional; when omitted, null is passed as the POST body. The response is a
    /// list of print jobs rather than a single job.
    /// </summary>
    public Task<ApiResult<List<PrintJobDto>>> CloseFiscalDayAsync(FiscalReportJobData? request = null)
        => _api.PostAsync<List<PrintJobDto>>("/api/fiscal/close-day", request);

    // Printer Agents
    public Task<ApiResult<List<PrinterAgentDto>>> GetAgentsAsync()
        => _api.GetAsync<List<PrinterAgentDto>>("/api/printers/agents");

    public Task<ApiResult<List<AgentLanEndpointDto>>> GetAgentLanEndpointsAsync()
        => _api.GetAsync<List<AgentLanEndpointDto>>("/api/printers/agents/lan");

    public Task<ApiResult<AgentHeartbeatDto>> GetAgentHeartbeatAsync()
        => _api.GetAsync<AgentHeartbeatDto>("/api/print-jobs/agent-heartbeat");

    public Task<ApiResult<DeviceLinkResponse>> SelfEnrollAgentAsync(SelfEnrollAgentRequest request)
        => _api.PostAsync<DeviceLinkResponse>("/api/printers/agent-self-enroll", request);

    public Task<ApiResult<DeviceCodeDto>> GetDeviceCodeAsync()
        => _api.GetAsync<DeviceCodeDto>("/api/printers/device-code");

    public Task<ApiResult<AgentConfigDownloadDto>> GetAgentConfigDownloadAsync()
        => _api.GetAsync<AgentConfigDownloadDto>("/api/printers/agent-download");

    /// <summary>
    /// Unlike every other method here, this returns the raw byte array rather than an ApiResult,
    /// via GetBytesAsync; platform is placed into the path as given.
    /// </summary>
    public Task<byte[]> DownloadAgentBundleAsync(string platform)
        => _api.GetBytesAsync($"/api/printers/agent-bundle/{platform}");

    /// <summary>
    /// The token comes back as a plain string, with platform sent as a query parameter rather than
    /// as a path segment.
    /// </summary>
    public Task<ApiResult<string>> IssueDownloadTokenAsync(string platform)
        => _api.GetAsync<string>($"/api/printers/agent-bundle-token?platform={platform}");

    // Station Assignments
    public Task<ApiResult<bool>> UpsertStationAssignmentAsync(UpsertStationAssignmentRequest request)
        => _api.PutAsync("/api/printers/kds-stations", request);

    public Task<ApiResult<List<StationAssignmentDto>>> GetStationAssignmentsAsync()
        => _api.GetAsync<List<StationAssignmentDto>>("/api/printers/kds-stations");

    // Autonomous Terminals
    public Task<ApiResult<List<AutonomousTerminalDto>>> GetAutonomousTerminalsAsync()
        => _api.GetAsync<List<AutonomousTerminalDto>>("/api/printers/autonomous-terminals");

    // Agent Commands
    public Task<ApiResult<bool>> AgentDisconnectAsync()
        => _api.PostAsync("/api/printers/agent-disconnect", null);

    public Task<ApiResult<bool>> RequestScanAsync()
        => _api.PostAsync("/api/printers/scan-request", null);

    /// <summary>
    /// Reads the scan result as a string from a separate endpoint from the one RequestScanAsync
    /// posts to; nothing here links the two calls.
    /// </summary>
    public Task<ApiResult<string>> GetScanResultAsync()
        => _api.GetAsync<string>("/api/printers/scan-result");
}
