/*
 * Printing-related API paths in three groups: fiscal day paths, print jobs and printers. Print
 * jobs and printers sit under /api/print-jobs and /api/printers, while the fiscal group mixes
 * /api/fiscal with one /api/internal path. Several printer constants are literal words such as
 * settings, agents or device-code in the position GetById gives to {id}.
 */
namespace DraneTro.Contracts.Endpoints;

public static class PrinterRoutes
{
    public static class Fiscal
    {
        public const string GetDayStatus = "/api/fiscal/day-status";
        public const string PostCloseDay = "/api/fiscal/close-day";
        /// <summary>
        /// Rooted at /api/internal rather than /api/fiscal, unlike its two siblings.
        /// </summary>
        public const string GetInternalDayStatus = "/api/internal/fiscal-day-status";
    }

    public static class PrintJobs
    {
        public const string Base = "/api/print-jobs";
        public const string PostCreate = "/api/print-jobs";
        public const string GetPending = "/api/print-jobs/pending";
        public const string GetAgentHeartbeat = "/api/print-jobs/agent-heartbeat";
        /// <summary>
        /// Same path as Base and PostCreate; the path carries no order segment.
        /// </summary>
        public const string GetByOrder = "/api/print-jobs";
        public const string GetById = "/api/print-jobs/{id}";
        /// <summary>
        /// claim, complete and fail each append one literal after {id}.
        /// </summary>
        public const string PutClaim = "/api/print-jobs/{id}/claim";
        public const string PutComplete = "/api/print-jobs/{id}/complete";
        public const string PutFail = "/api/print-jobs/{id}/fail";
    }

    public static class Printers
    {
        public const string Base = "/api/printers";
        public const string GetAll = "/api/printers";
        public const string GetById = "/api/printers/{id}";
        public const string PostCreate = "/api/printers";
        public const string PutUpdate = "/api/printers/{id}";
        public const string DeletePrinter = "/api/printers/{id}";
        public const string PostTest = "/api/printers/{id}/test";
        /// <summary>
        /// The literal settings fills the slot GetById gives to {id}; PutSettings shares this path.
        /// </summary>
        public const string GetSettings = "/api/printers/settings";
        public const string PutSettings = "/api/printers/settings";
        /// <summary>
        /// Same path as DeleteLogo; the two differ only in their name prefix.
        /// </summary>
        public const string PostUploadLogo = "/api/printers/settings/logo";
        public const string DeleteLogo = "/api/printers/settings/logo";
        public const string PutAgentDevice = "/api/printers/agent-device";
        public const string GetAgentConfig = "/api/printers/agent-config";
        public const string GetDeviceCode = "/api/printers/device-code";
        public const string PostDeviceLink = "/api/printers/device-link";
        public const string PostAgentSelfEnroll = "/api/printers/agent-self-enroll";
        public const string GetAgentDownload = "/api/printers/agent-download";
        /// <summary>
        /// {platform} is the only placeholder; GetAgentBundleDirect adds a literal direct segment
        /// after it.
        /// </summary>
        public const string GetAgentBundle = "/api/printers/agent-bundle/{platform}";
        public const string GetAgentBundleToken = "/api/printers/agent-bundle-token";
        public const string GetAgentBundleDirect = "/api/printers/agent-bundle/{platform}/direct";
        /// <summary>
        /// Same path as GetKdsStations.
        /// </summary>
        public const string PutKdsStation = "/api/printers/kds-stations";
        public const string GetKdsStations = "/api/printers/kds-stations";
        public const string GetAutonomousTerminals = "/api/printers/autonomous-terminals";
        public const string PostAgentDisconnect = "/api/printers/agent-disconnect";
        public const string PostScanRequest = "/api/printers/scan-request";
        public const string GetScanResult = "/api/printers/scan-result";
        public const string GetAgentCommands = "/api/printers/agent-commands";
        public const string PostAgentScanResult = "/api/printers/agent-scan-result";
        public const string GetAgentOfflineStaffList = "/api/printers/agent-offline-staff-list";
        public const string GetAgents = "/api/printers/agents";
        /// <summary>
        /// lan is one segment below agents, so GetAgents and GetAgentLanEndpoints differ in depth.
        /// </summary>
        public const string GetAgentLanEndpoints = "/api/printers/agents/lan";
        public const string PostAgentOfflinePinAttempts = "/api/printers/agent-offline-pin-attempts";
    }

}
