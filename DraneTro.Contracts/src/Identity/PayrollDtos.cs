/*
 * Immutable records carrying payroll settings, each user's pay rate and each user's calculated
 * payroll result, with money held as decimal, hour and minute measures as double, and shift limits
 * and counts as int.
 */
namespace DraneTro.Contracts.Identity;

/// <summary>
/// The late, early and break-overage penalties are amounts per minute, and both break limits are
/// whole minutes per shift.
/// </summary>
public record PayrollConfigDto(
    decimal LateStartPenaltyPerMinute,
    decimal EarlyFinishPenaltyPerMinute,
    int BreakLimitPerShiftMinutes,
    int SmokeBreakLimitPerShiftMinutes,
    decimal BreakOvertimePenaltyPerMinute,
    decimal OvertimeRateMultiplier,
    double MinMonthlyWorkingHours);
            
public record UserPayrollRateDto(
    Guid UserId,
    string FullName,
    string RoleName,
    PayrollRateType RateType,
    decimal RateAmount,
    decimal Fte);

/// <summary>
/// Each penalty amount sits beside the count or minutes it relates to.
/// </summary>
public record PayrollCalculationDto(
    Guid UserId,
    string FullName,
    string RoleName,
    PayrollRateType RateType,
    int TotalShifts,
    double TotalHours,
    double NetHours,
    double OvertimeHours,
    int LateStartCount,
    decimal LateStartPenalty,
    int EarlyFinishCount,
    decimal EarlyFinishPenalty,
    double BreakOverageMinutes,
    decimal BreakOveragePenalty,
    decimal GrossPay,
    decimal OvertimePay,
    decimal TotalDeductions,
    decimal NetPay);
