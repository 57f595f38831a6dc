/*
 * Request carrying an age-check decision, and the order status exposed for QR lookup.
 */
namespace DraneTro.Contracts.Order;

public record DecideAgeCheckRequest(AgeCheckDecision Decision);

public record PublicQrOrderStatusDto(
    int OrderNumber,
    OrderStatus Status,
    AgeCheckState AgeCheck
);
