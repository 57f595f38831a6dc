/*
 * Immutable positional records carry report rows for online orders, each keyed by one grouping
 * (origin, fulfillment type, zone, reject reason or courier), plus revenue points over time. None
 * of them compute anything, and the average-minute fields are nullable, so they can hold no value.
 */
using System;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Contracts.Reports;

/// <summary>Online ช่องทาง → ยอด/ออเดอร์/เสร็จ.</summary>
public record OnlineReportOriginDto(OnlineOrderOrigin Origin, int Orders, int Completed, decimal Revenue);

/// <summary>Online service type → ออเดอร์/เสร็จ/สัดส่วนตรงเวลา.</summary>
public record OnlineReportFulfillmentDto(OnlineFulfillment Fulfillment, int Orders, int Completed, decimal Revenue,
    int OnTimeMeasured, int OnTime);

/// <summary>Online ตาม Zone (auto-resolved).</summary>
public record OnlineReportZoneDto(string Zone, int Orders, int Completed, decimal Revenue, double? AvgDeliveryMinutes);

/// <summary>ยกเลิก/ปฏิเสธ นับตาม reject reason.</summary>
public record OnlineReportRejectReasonDto(OnlineRejectReason Reason, int Orders);

/// <summary>พนักงานส่งของ (Online Courier) performance.</summary>
public record OnlineReportCourierDto(Guid CourierId, string Name, int Deliveries, double? AvgDeliveryMinutes);

/// <summary>
/// One row per Period; AvgOrderValue is stored as given rather than derived here from Revenue and
/// OrderCount.
/// </summary>
public record RevenuePointDto(DateTime Period, int OrderCount, decimal Revenue, decimal AvgOrderValue);
