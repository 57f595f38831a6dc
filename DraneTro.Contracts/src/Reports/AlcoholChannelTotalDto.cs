/*
 * Immutable alcohol quantity and net value for one category and order channel pair.
 */
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.Reports;

public record AlcoholChannelTotalDto(AlcoholCategory Category, OrderType Channel, int Quantity, decimal NetValue);
