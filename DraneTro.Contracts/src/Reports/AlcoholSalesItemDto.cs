/*
 * Carries one sold alcohol line with its category, quantity, net value and the category's source.
 */
using System;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

public record AlcoholSalesItemDto(
    AlcoholCategory Category,
    Guid OfferItemId,
    Guid? VariantId,
    string Name,
    int Quantity,
    decimal NetValue,
    AlcoholCategorySource Source);
