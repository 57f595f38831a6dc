using System;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>A category rolled up to an amount.</summary>
public record CategoryAmount(Guid CategoryId, decimal Amount, decimal Secondary, int Products);

/// <summary>A supplier's spend over its deliveries.</summary>
public record SupplierSpend(Guid? SupplierId, string SupplierName, decimal Spend, int Deliveries, int Products);

/// <summary>Waste cost grouped by reason.</summary>
public record WasteReasonTotal(WasteReason? Reason, decimal Cost, int Entries);

/// <summary>Waste cost grouped by user.</summary>
public record WasteUserTotal(Guid? UserId, string UserName, decimal Cost, int Entries);
