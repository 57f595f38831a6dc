/*
 * Bundles demo staff and tables; country, time zone and clients may be null.
 */
namespace DraneTro.Contracts.Identity;

public record DemoTenantDataDto(
    List<DemoStaffDto> Staff,
    List<DemoTableDto> Tables,
    string? CountryCode = null,
    string? TimeZone = null,
    List<DemoClientDto>? Clients = null
);
