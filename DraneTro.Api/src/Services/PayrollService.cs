/*
 * Requests the payroll summary for one year and month, passing both numbers as query parameters.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services
{
    public class PayrollService
    {
        private readonly IApiClient _api;
        public PayrollService(IApiClient api) => _api = api;

        public Task<ApiResult<PayrollSummaryDto>> CalculateAsync(int year, int month)
            => _api.GetAsync<PayrollSummaryDto>($"/api/payroll/calculate?year={year}&month={month}");
    }
}
