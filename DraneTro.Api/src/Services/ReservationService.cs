/*
 * Wraps the reservation endpoints under /api/tms/reservations: each method builds the route,
 * passes it to the shared IApiClient and returns that client's ApiResult task unchanged, holding
 * no state beyond the client.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.TMS;

namespace DraneTro.Api.Services;

public class ReservationService
{
    private readonly IApiClient _api;

    public ReservationService(IApiClient api) => _api = api;

    /// <summary>
    /// The invariant culture keeps the date as year-month-day digits with dashes, whatever the
    /// thread culture is.
    /// </summary>
    public Task<ApiResult<List<ReservationDto>>> GetByDateAsync(DateOnly date) =>
        _api.GetAsync<List<ReservationDto>>(FormattableString.Invariant($"/api/tms/reservations?date={date:yyyy-MM-dd}"));

    public Task<ApiResult<ReservationDto>> CreateAsync(CreateReservationRequest request)
        => _api.PostAsync<ReservationDto>("/api/tms/reservations", request);

    public Task<ApiResult<ReservationDto>> UpdateAsync(Guid id, UpdateReservationRequest request)
        => _api.PutAsync<ReservationDto>("/api/tms/reservations/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/tms/reservations/{id}".Replace("{id}", id.ToString()));
}
