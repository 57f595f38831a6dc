/*
 * Immutable kitchen order print-job payload; record equality compares the Items list by reference,
 * not by its contents.
 */
namespace DraneTro.Contracts.Printer;

public record KitchenOrderJobData(
    int OrderNumber,
    string TableName,
    DateTime SubmittedAt,
    string StationName,
    List<KitchenOrderJobItem> Items,
    string? CreatedByName = null,
    DateTime? ScheduledStartAt = null);
