using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// One block of the plan per supplier, plus an ungrouped block for lines with no supplier.
/// TotalCost sums the block's line subtotals as stated at generation time.
/// </summary>
public record SupplyPlanSectionDto(
  Guid? SupplierId,
  string? SupplierName,  // null for the ungrouped section
  IReadOnlyList<SupplyPlanSectionLineDto> Lines,
  decimal TotalCost);

/// <summary>
/// One demand source feeding a product line. QtyToBuy is what remains after QtyCovered is taken
/// from QtyRequested; for example 10 requested with 4 covered gives 6 to buy. UnitPrice is null
/// when no price is known.
/// </summary>
public record SupplyPlanSectionLineDto(
  Guid? ProductId,
  string? Sku,
  string? ProductName,
  Guid? SourceBranchId,
  string SourceBranchName,
  string SourceKind,  // "sale" | "material_requisition" | "work_order_requirement" | "production_plan"
  Guid SourceId,
  decimal QtyRequested,
  decimal QtyCovered,
  decimal QtyToBuy,
  decimal? UnitPrice,
  decimal Subtotal);

/// <summary>
/// Demand that no section could satisfy. NoSupplier marks a product with no supplier to buy from,
/// as distinct from one short after stock is counted: 10 requested with 7 covered by stock leaves 3
/// missing.
/// </summary>
public record SupplyPlanMissingDemandDto(
  Guid? ProductId,
  string? Sku,
  string? ProductName,
  decimal QtyRequested,
  decimal QtyCoveredByStock,
  decimal QtyMissing,
  bool NoSupplier);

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
