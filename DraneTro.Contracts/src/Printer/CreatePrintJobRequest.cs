using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Printer;

/// <summary>
/// Request DTO for creating a print job.
/// </summary>
public record CreatePrintJobRequest(
    [Required]
    PrintJobType Type,
    Guid? OrderId,
    Guid? PrinterConfigId,
    PreCheckJobData? PreCheck = null,
    KitchenOrderJobData? KitchenOrder = null,
    FiscalReportJobData? DailyReport = null,
    ReturnProtocolJobData? ReturnProtocol = null,
    Guid? InvoiceId = null);
