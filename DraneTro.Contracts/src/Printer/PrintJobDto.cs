/*
 * Immutable record of a print job's state: organization, status, payload, claiming agent,
 * timestamps, error, retry count and an optional fiscal number that defaults to null.
 */
namespace DraneTro.Contracts.Printer;

public record PrintJobDto(
    Guid Id,
    Guid OrganizationId,
    PrintJobType Type,
    PrintJobStatus Status,
    Guid? PrinterConfigId,
    string Payload,
    string? ClaimedByAgentId,
    DateTime? ClaimedAt,
    DateTime? CompletedAt,
    string? ErrorMessage,
    int RetryCount,
    DateTime CreatedAt,
    string? FiscalNumber = null);
