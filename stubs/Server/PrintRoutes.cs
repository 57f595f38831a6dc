// Stand-in for the DraneTro server (see Program.cs): the print-job queue the app fills and the print agent
// empties, each station's printer, and the agent's own routes (its printer config from the stored printers, commands, offline staff list).
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Notifications;
using DraneTro.Contracts.Printer;
using Microsoft.AspNetCore.SignalR;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class PrintRoutes
{
    public static void Map(WebApplication app, State state)
    {
        // ---- The app's side ----
        app.MapPost("/api/print-jobs", (HttpContext ctx, CreatePrintJobRequest r) =>
        {
            var org = SessionOf(ctx).Org;
            JsonNode? invoice;
            lock (state.Gate)
                invoice = r.InvoiceId is { } inv ? state.Store.GetValueOrDefault(State.Key(org, $"/api/billing/invoices/{inv}/printout"))?.DeepClone() : null;
            return Ok(Enqueue(state, org, r.Type, r.OrderId, r.PrinterConfigId, new
            {
                preCheck = r.PreCheck, kitchenOrder = r.KitchenOrder, fiscalDailyReport = r.DailyReport, returnProtocol = r.ReturnProtocol, invoice,
            }).Dto);
        });
        app.MapPost("/api/fiscal/close-day", (HttpContext ctx, FiscalReportJobData? r) =>
        {
            var org = SessionOf(ctx).Org;
            return Ok(FiscalPrinters(state, org).Select(p => Enqueue(state, org, PrintJobType.DailyReport, null, p.Id, new { fiscalDailyReport = r }).Dto).ToList());
        });
        // The fiscal day: open from the first receipt printed after the last daily report until the next report, dated by the venue's clock.
        app.MapGet("/api/fiscal/day-status", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            var venue = org.Zone;
            DateOnly Local(DateTime at) => DateOnly.FromDateTime(TimeZoneInfo.ConvertTimeFromUtc(at, venue));
            var hasPrinter = FiscalPrinters(state, org).Count > 0;
            lock (state.Gate)
            {
                var done = org.Jobs.Select(j => j.Dto).Where(j => j.Status == PrintJobStatus.Completed).ToList();
                var report = done.Where(j => j.Type == PrintJobType.DailyReport).MaxBy(j => j.CompletedAt);
                var first = done.Where(j => j.Type == PrintJobType.FiscalReceipt && j.CompletedAt > (report?.CompletedAt ?? DateTime.MinValue)).MinBy(j => j.CompletedAt);
                DateOnly? day = first is null ? null : Local(first.CompletedAt!.Value);
                return Ok(new FiscalDayStatusDto(hasPrinter, day < Local(DateTime.UtcNow), day is not null, day, report?.CompletedAt, report?.FiscalNumber));
            }
        });
        app.MapPost("/api/printers/{id:guid}/test", (HttpContext ctx, Guid id) =>
        {
            var org = SessionOf(ctx).Org;
            if (Printers(state, org).FirstOrDefault(p => p.Id == id) is not { } p) return NotFound(ErrorCode.PrinterConfigNotFound);
            Enqueue(state, org, PrintJobType.TestPrint, null, p.Id, new
            {
                testPrint = new
                {
                    PrinterName = p.Name, Vendor = (p.KitchenVendor?.ToString() ?? p.FiscalVendor?.ToString() ?? ""), ConnectionType = p.ConnectionType.ToString(),
                    p.Host, p.Port, p.ComPort, p.StationName, p.AgentDeviceName, TestedAt = DateTime.UtcNow, p.CodePage, p.TextEncoding, p.PaperWidthMm,
                }
            });
            return Ok(true);
        });
        // Each station with the printer that prints its tickets: the active printer named for it, the default one first.
        app.MapGet("/api/printers/kds-stations", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            var printers = Printers(state, org);
            lock (state.Gate)
                return Ok(state.List<StationDto>(org, "/api/stations").Select(s => new StationAssignmentDto(s.Name, printers
                    .Where(p => string.Equals(p.StationName, s.Name, StringComparison.OrdinalIgnoreCase)).OrderByDescending(p => p.IsDefault).FirstOrDefault()?.Id)).ToList());
        });
        app.MapGet("/api/print-jobs", (HttpContext ctx, Guid? orderId) =>
        {
            lock (state.Gate) return Ok(SessionOf(ctx).Org.Jobs.Where(j => orderId is null || j.OrderId == orderId).Select(j => j.Dto).ToList());
        });
        app.MapGet("/api/print-jobs/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate) return SessionOf(ctx).Org.Jobs.FirstOrDefault(j => j.Dto.Id == id) is { } job ? Ok(job.Dto) : NotFound(ErrorCode.PrintJobNotFound);
        });
        app.MapGet("/api/print-jobs/agent-heartbeat", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
                return Ok(new AgentHeartbeatDto(org.AgentSeenAt > DateTime.UtcNow.AddSeconds(-30), org.AgentSeenAt, org.AgentName, !org.DisconnectRequested));
        });
        app.MapGet("/api/printers/agents/lan", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
                return Ok(org.AgentLanPort is { } port && org.AgentSeenAt is { } at
                    ? [new AgentLanEndpointDto(Guid.Empty, org.AgentName, org.AgentLanAddresses, port, at)] : new List<AgentLanEndpointDto>());
        });
        // A device of the signed-in organization becomes its print agent: it gets the key the agent routes accept, and its name is the agent's.
        app.MapPost("/api/printers/agent-self-enroll", (HttpContext ctx, SelfEnrollAgentRequest r) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                org.AgentName = r.DeviceName;
                if (org.AgentKey.Length == 0) org.AgentKey = Guid.NewGuid().ToString("N");
                return Ok(new DeviceLinkResponse(org.AgentKey, Guid.NewGuid()));
            }
        });
        app.MapPost("/api/printers/scan-request", (HttpContext ctx) => Set(state, ctx, o => { o.ScanRequested = true; o.ScanResult = null; }));
        app.MapPost("/api/printers/agent-disconnect", (HttpContext ctx) => Set(state, ctx, o => o.DisconnectRequested = true));
        app.MapGet("/api/printers/scan-result", (HttpContext ctx) =>
        {
            lock (state.Gate) return Ok(SessionOf(ctx).Org.ScanResult);
        });

        // ---- The print agent's side (?agentKey=) ----
        app.MapGet("/api/print-jobs/pending", (HttpContext ctx, string? lanAddresses, int? lanPort) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                org.AgentSeenAt = DateTime.UtcNow;
                if (lanAddresses is not null && lanPort is not null) (org.AgentLanAddresses, org.AgentLanPort) = ([.. lanAddresses.Split(',')], lanPort);
                return org.Jobs.FirstOrDefault(j => j.Dto.Status == PrintJobStatus.Pending) is { } job
                    ? Ok(new PendingPrintJobDto(job.Dto.Id, job.Dto.Type, job.Dto.Payload, job.Dto.PrinterConfigId))
                    : Results.NoContent();
            }
        });
        app.MapPut("/api/print-jobs/{id:guid}/claim", (HttpContext ctx, Guid id) => Move(state, ctx, id, PrintJobStatus.Pending, j => j.Dto with
        {
            Status = PrintJobStatus.Claimed, ClaimedByAgentId = OrgOf(ctx)!.AgentName, ClaimedAt = DateTime.UtcNow,
        }));
        app.MapPut("/api/print-jobs/{id:guid}/complete", async (HttpContext ctx, Guid id) =>
        {
            var body = await Body(ctx);
            var fiscalNumber = (string?)body?["fiscalNumber"];
            return Move(state, ctx, id, PrintJobStatus.Claimed, j =>
            {
                var org = OrgOf(ctx)!;
                if (fiscalNumber is not null && j.Dto.Type == PrintJobType.FiscalReceipt && org.Orders.FindIndex(o => o.Id == j.OrderId) is var i and >= 0)
                    org.Orders[i] = org.Orders[i] with { FiscalNumber = fiscalNumber, IsFiscalPrinted = true, UpdatedAt = DateTime.UtcNow };
                return j.Dto with { Status = PrintJobStatus.Completed, CompletedAt = DateTime.UtcNow, FiscalNumber = fiscalNumber };
            });
        });
        app.MapPut("/api/print-jobs/{id:guid}/fail", async (HttpContext ctx, Guid id, IHubContext<NotificationHub> hub) =>
        {
            var error = (string?)(await Body(ctx))?["errorMessage"];
            NotificationDto? note = null;
            var result = Move(state, ctx, id, PrintJobStatus.Claimed, j =>
            {
                // A kitchen ticket or fiscal receipt that didn't print is told to the organization's users.
                if (j.Dto.Type is PrintJobType.KitchenOrder or PrintJobType.FiscalReceipt)
                {
                    var ev = j.Dto.Type == PrintJobType.KitchenOrder ? NotificationEvent.KitchenTicketPrintFailed : NotificationEvent.FiscalReceiptPrintFailed;
                    var shape = NotificationCatalog.Shape(ev);
                    var order = OrgOf(ctx)!.Orders.FirstOrDefault(o => o.Id == j.OrderId);
                    note = new NotificationDto(Guid.NewGuid(), ev, shape.Category, shape.Priority, DateTime.UtcNow, j.OrderId,
                        OrderNumber: order?.OrderNumber, Detail: error, EntityId: j.Dto.Id, Route: shape.Route);
                    OrgOf(ctx)!.Notifications.Add(note);
                }
                return j.Dto with { Status = PrintJobStatus.Failed, CompletedAt = DateTime.UtcNow, ErrorMessage = error, RetryCount = j.Dto.RetryCount + 1 };
            });
            if (note is not null) await NotificationHub.Send(hub, state, OrgOf(ctx)!, "NotificationReceived", note);
            return result;
        });

        app.MapGet("/api/printers/agent-config", (HttpContext ctx) =>
        {
            var org = OrgOf(ctx)!;
            var fiscal = FiscalPrinters(state, org);
            var kitchen = Printers(state, org).Where(p => p.Role == PrinterRole.Kitchen);
            var first = fiscal.FirstOrDefault();
            return Ok(new
            {
                org.AgentKey, PollingIntervalSeconds = 3,
                FiscalVendor = first?.FiscalVendor?.ToString() ?? "", FiscalConnectionType = first?.ConnectionType.ToString() ?? "",
                FiscalHost = first?.Host, FiscalPort = first?.Port, FiscalComPort = first?.ComPort, FiscalBaudRate = first?.BaudRate,
                KitchenPrinters = kitchen.Select(p => new
                {
                    StationName = p.StationName ?? p.Name, Vendor = (p.KitchenVendor ?? KitchenPrinterVendor.EscPos).ToString(), ConnectionType = p.ConnectionType.ToString(),
                    p.Host, p.Port, p.ComPort, p.BaudRate, p.CodePage, p.TextEncoding, p.PaperWidthMm,
                }),
                FiscalPrinters = fiscal.Select(p => new
                {
                    PrinterConfigId = p.Id, Vendor = p.FiscalVendor?.ToString() ?? "", ConnectionType = p.ConnectionType.ToString(), p.Host, p.Port, p.ComPort, p.BaudRate,
                }),
            });
        });
        app.MapGet("/api/printers/agent-commands", (HttpContext ctx) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var commands = new AgentCommandsDto(org.ScanRequested, org.DisconnectRequested);
                (org.ScanRequested, org.DisconnectRequested) = (false, false);
                return Ok(commands);
            }
        });
        app.MapPost("/api/printers/agent-scan-result", async (HttpContext ctx) =>
        {
            var json = (string?)(await Body(ctx))?["resultJson"];
            lock (state.Gate) OrgOf(ctx)!.ScanResult = json;
            return Ok(true);
        });
        // The offline PIN roster (bcrypt PIN hashes) and the attempts made against it: for the agent, and for the app's devices.
        foreach (var route in new[] { "/api/printers/agent-offline-staff-list", "/api/devices/offline-signin/staff-list" })
            app.MapGet(route, (HttpContext ctx) =>
            {
                var org = OrgOf(ctx)!;
                lock (state.Gate)
                    return Ok(new OfflineStaffListDto(DateTime.UtcNow, state.Users
                        .Where(u => u.Org == org && u.User.PinHash is not null && u.User.Dto.StaffId is not null && u.User.Dto.Status == UserStatus.Active)
                        .Select(u => new OfflineStaffEntryDto(u.User.Dto, u.User.PinHash!, DateTime.UtcNow.AddDays(7), org.FailedPinAttempts.GetValueOrDefault(u.User.Dto.StaffId!)))
                        .ToList(), org.VenueKey));
            });
        foreach (var route in new[] { "/api/printers/agent-offline-pin-attempts", "/api/devices/offline-signin/attempts" })
            app.MapPost(route, (HttpContext ctx, ReportOfflinePinAttemptsRequest r) =>
            {
                lock (state.Gate)
                    foreach (var report in r.Reports)
                        OrgOf(ctx)!.FailedPinAttempts[report.StaffId] = report.Succeeded ? 0 : report.FailedAttempts;
                return Ok(true);
            });
    }

    /// <summary>
    /// Queues a job; its payload is the agent's PrintJobPayload: the given sections plus the organization's profile and
    /// the footer from its saved print settings (empty where none are saved).
    /// </summary>
    public static Job Enqueue(State state, Org org, PrintJobType type, Guid? orderId, Guid? printerId, object sections)
    {
        var payload = JsonSerializer.SerializeToNode(sections, State.Json)!.AsObject();
        payload["orderId"] = orderId;
        payload["type"] = type.ToString();
        payload["orgProfile"] = JsonSerializer.SerializeToNode(new { org.Dto.Name, Nip = org.Dto.Nip ?? "", org.Dto.Address, org.Dto.Website }, State.Json);
        lock (state.Gate)
        {
            var settings = state.Store.GetValueOrDefault(State.Key(org, "/api/printers/settings"));
            payload["footer"] = new JsonObject { ["footerBlocks"] = settings?["footerBlocks"]?.DeepClone(), ["orderFooterBlocks"] = settings?["orderFooterBlocks"]?.DeepClone() };
        }
        var job = new Job
        {
            OrderId = orderId,
            Dto = new PrintJobDto(Guid.NewGuid(), org.Dto.Id, type, PrintJobStatus.Pending, printerId, payload.ToJsonString(State.Json),
                null, null, null, null, 0, DateTime.UtcNow),
        };
        lock (state.Gate) org.Jobs.Add(job);
        return job;
    }

    static List<PrinterConfigDto> Printers(State state, Org org)
    {
        lock (state.Gate)
            return state.Store.TryGetValue(State.Key(org, "/api/printers"), out var node) && node is JsonArray all
                ? all.Where(p => p?["isActive"]?.GetValue<bool>() != false).Select(p => p.Deserialize<PrinterConfigDto>(State.Json)!).ToList()
                : [];
    }

    public static List<PrinterConfigDto> FiscalPrinters(State state, Org org) =>
        Printers(state, org).Where(p => p.Role == PrinterRole.Fiscal).OrderByDescending(p => p.IsDefault).ToList();

    /// <summary>Moves a job on from the state it must be in; a job in another state is a conflict.</summary>
    static IResult Move(State state, HttpContext ctx, Guid id, PrintJobStatus from, Func<Job, PrintJobDto> move)
    {
        lock (state.Gate)
        {
            if (OrgOf(ctx)!.Jobs.FirstOrDefault(j => j.Dto.Id == id) is not { } job) return NotFound(ErrorCode.PrintJobNotFound);
            if (job.Dto.Status != from)
                return Fail(409, job.Dto.Status == PrintJobStatus.Claimed ? ErrorCode.PrintJobAlreadyClaimed : ErrorCode.PrintJobAlreadyCompleted, $"The job is {job.Dto.Status}.");
            job.Dto = move(job);
            return Ok(job.Dto);
        }
    }

    static IResult Set(State state, HttpContext ctx, Action<Org> set)
    {
        lock (state.Gate) set(SessionOf(ctx).Org);
        return Ok(true);
    }

    static async Task<JsonNode?> Body(HttpContext ctx)
    {
        if (ctx.Request.ContentLength is 0 || !ctx.Request.HasJsonContentType()) return null;
        return await JsonNode.ParseAsync(ctx.Request.Body);
    }
}
