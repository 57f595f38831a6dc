namespace DraneTro.Contracts.Reports;

using System;
using System.Collections.Generic;

/// <summary>Kompletní DTO pro ukládanou alcohol deklaraci.</summary>
public record AlcoholDeclarationDto(
    Guid Id,
    int SalesYear,
    AlcoholDeclarationStatus Status,
    Guid? SupersedesId,
    Guid? SupersededById,
    DateTime PeriodFromUtc,
    DateTime PeriodToUtc,
    string TimeZone,
    int CalculationVersion,
    string TariffId,
    string? PendingTariffId,
    AlcoholReturnPolicy ReturnPolicy,
    int ReturnPolicyVersion,
    AlcoholFeePlan Plan,
    IReadOnlyList<AlcoholDeclarationBlock> Blocks,
    IReadOnlyList<AlcoholUnmarkedItemDto> Unmarked,
    IReadOnlyList<AlcoholRefundAnomalyDto> RefundAnomalies,
    IReadOnlyList<AlcoholDeclarationAcknowledgementDto> Acknowledgements,
    IReadOnlyList<AlcoholDeclarationAdjustmentDto> Adjustments,
    IReadOnlyList<AlcoholDeclarationEventDto> Events,
    int ItemCount,
    string SourceHash,
    string DocumentHash,
    DateTime CreatedAt,
    DateTime CalculatedAt,
    DateTime? FinalizedAt,
    DateTime? FiledAt,
    Guid? FiledById);
