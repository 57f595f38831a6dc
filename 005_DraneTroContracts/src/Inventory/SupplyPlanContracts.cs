using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// A saved supply plan as returned by the /api/inventory/supply-plans
/// endpoints: the inputs plus the totals computed at generation time.
/// </summary>
public record SupplyPlanDto(
  Guid Id,
  string Name,
  DateOnly TargetFrom,
  DateOnly TargetTo,
  string? Notes,
  bool RespectMinStock,
  DateTime CreatedAt,
  IReadOnlyList<SupplyPlanLineDto> Lines,
  SupplyPlanResultDto Result,
  Guid? InvoicedDocumentId = null,
  string? InvoiceNumber = null);

/// <summary>
/// The purchase plan laid out for the POST /api/inventory/supply-plans/pdf
/// endpoint: the client renders the table, the server only stamps the header
/// and the page numbers. Money is kept already formatted with the tenant
/// currency code; Columns[0] is always the product label.
/// </summary>
public sealed record SupplyPlanPdfRequest(
  string Title,
  string Subtitle,
  string GeneratedOn,
  IReadOnlyList<string> Columns,
  IReadOnlyList<SupplyPlanPdfGroup> Groups,
  string TotalLabel,
  string Total,
  string? Culture = null,
  string? SkuLabel = null);

/// <summary>
/// One supplier block, or the leading group that holds the lines without a
/// supplier; SupplierName is null for that one.
/// </summary>
public sealed record SupplyPlanPdfGroup(
  string? SupplierName,
  string Total,
  IReadOnlyList<SupplyPlanPdfLine> Lines);

/// <summary>
/// Cells parallels the request's Columns minus the leading Product column.
/// </summary>
public sealed record SupplyPlanPdfLine(
  string Product,
  string? Sku,
  IReadOnlyList<string> Cells);
