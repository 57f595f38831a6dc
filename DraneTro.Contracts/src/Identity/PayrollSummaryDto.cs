namespace DraneTro.Contracts.Identity;

/// <summary>
/// 급여 정산 요약 DTO
/// </summary>
public record PayrollSummaryDto(
	List<PayrollCalculationDto> Staff,              // 스태프별 정산 목록
	decimal TotalGross,                             // 총 지급액 합계
	decimal TotalNet,                               // 총 실수령액 합계
	decimal TotalDeductions                         // 총 공제액 합계
);
