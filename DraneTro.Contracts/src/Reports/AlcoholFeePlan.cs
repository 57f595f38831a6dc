/*
 * Turns one year's alcohol sales into the fee plan for the following year. Plan classifies each
 * category by the permits in the profile and prices only a category with exactly one permit
 * already valid when the fee year starts. It prorates that fee by the permit's days and adds the
 * lines' fees and three installments into an AlcoholFeePlan. If a pending tariff exists, a
 * parallel amended total is computed from the same lines.
 */
namespace DraneTro.Contracts.Reports;

using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Contracts.Common;

public sealed record AlcoholFeePlan(
    int SalesYear,
    int FeeYear,
    IReadOnlyList<AlcoholFeeLine> Lines,
    decimal Total,
    IReadOnlyList<DateOnly> InstallmentDueDates,
    IReadOnlyList<decimal> InstallmentTotals,
    DateOnly DeclarationDue,
    DateOnly LateDeadline,
    string TariffId,
    string? PendingTariffId = null,
    decimal? AmendmentTotal = null)
{
    public bool AmendmentPending => PendingTariffId is not null;

    /// <summary>
    /// True for a line with sales and no permit at all, and also for a line whose sales fell in a
    /// year with no permit while the category still has permits on record.
    /// </summary>
    public bool HasSoldWithoutPermit => Lines.Any(l => l.Status == AlcoholFeeStatus.SoldWithoutPermit || l.SoldOutsidePermit);

    public bool HasUnresolvedAttribution => Lines.Any(l => l.Status == AlcoholFeeStatus.AttributionUnresolved);
}

public static class AlcoholFeePlanner
{
    public static readonly AlcoholCategory[] Categories =
    {
        AlcoholCategory.A, AlcoholCategory.B, AlcoholCategory.C,
    };

    public static AlcoholFeePlan Plan(
        int salesYear,
        IReadOnlyDictionary<AlcoholCategory, decimal> salesValues,
        AlcoholDeclarationProfile profile,
        IReadOnlyList<AlcoholTariff>? tariffs = null)
    {
        tariffs ??= AlcoholTariffs.All;
        // Sales of year N are charged in fee year N+1, and the tariff, day count and due dates all
        // use the fee year.
        var feeYear = salesYear + 1;
        var tariff = AlcoholTariffs.EnactedFor(feeYear, tariffs);
        var pending = AlcoholTariffs.PendingFor(feeYear, tariffs);
        var daysInYear = DateTime.IsLeapYear(feeYear) ? 366 : 365;

        // A permit valid only part of the year pays that share, e.g. a yearly 730 over 73 of 365
        // days gives 146 before rounding. A full year returns the yearly fee unrounded.
        decimal Prorated(decimal yearly, int days) =>
            days < daysInYear ? AlcoholPermitFee.Round(yearly * days / daysInYear) : yearly;

        // Builds a non-payable line with zero fee and zero installments, so it adds nothing to any
        // total.
        AlcoholFeeLine Line(AlcoholCategory category, AlcoholPermit? permit, decimal sales, AlcoholFeeStatus status) =>
            new AlcoholFeeLine(
                category, permit, sales, status,
                null,
                0, daysInYear,
                0m,
                [0m, 0m, 0m],
                null,
                null,
                null, false);

        AlcoholFeeLine Compute(AlcoholCategory category)
        {
            var sales = salesValues.TryGetValue(category, out var s) ? s : 0;
            var soldOutside = sales > 0
                && profile.PermitsIn(category, salesYear).Count == 0
                && profile.PermitsOf(category).Count > 0;

            var inFeeYear = profile.PermitsIn(category, feeYear);
            // Permits starting inside the fee year are not candidates. Two or more covering
            // candidates leave attribution open, so the line lists them and carries no fee.
            var candidates = inFeeYear.Where(p => !p.StartsDuring(feeYear)).ToList();
            if (candidates.Count > 1)
                return Line(category, null, sales, AlcoholFeeStatus.AttributionUnresolved) with
                {
                    Candidates = candidates, SoldOutsidePermit = soldOutside,
                };

            if (candidates.Count == 1)
            {
                var permit = candidates[0];
                var estimate = AlcoholPermitFee.For(category, sales, tariff);
                var days = permit.DaysValidIn(feeYear);
                var fee = Prorated(estimate.Fee, days);
                return new AlcoholFeeLine(
                    category, permit, sales, AlcoholFeeStatus.Payable,
                    estimate,
                    days, daysInYear,
                    fee,
                    Split(fee),
                    pending is null ? null : Prorated(AlcoholPermitFee.For(category, sales, pending).Fee, days),
                    AlcoholPermitFee.LateFilingSurcharge(category, tariff),
                    null, soldOutside);
            }
            // Only permits that begin during the fee year exist, so the earliest-starting one is
            // shown and nothing is charged yet.
            if (inFeeYear.Count > 0)
                return Line(category, inFeeYear.OrderBy(p => p.ValidFrom).First(), sales, AlcoholFeeStatus.NewInFeeYear) with
                { SoldOutsidePermit = soldOutside };

            var atSale = profile.PermitsOf(category);
            // Picks the permit ending last. A permit without an end date sorts as the latest.
            if (atSale is { Count: > 0 })
                return Line(category, atSale.OrderByDescending(p => p.ValidTo ?? DateOnly.MaxValue).First(), sales, AlcoholFeeStatus.Expired) with
                { SoldOutsidePermit = soldOutside };

            return Line(category, null, sales, sales > 0 ? AlcoholFeeStatus.SoldWithoutPermit : AlcoholFeeStatus.NotInvolved);
        }

        var lines = Categories.Select(Compute).ToList();
        var total = lines.Sum(l => l.Fee);
        IReadOnlyList<DateOnly> dueDates = [new DateOnly(feeYear, 1, 31), new DateOnly(feeYear, 5, 31), new DateOnly(feeYear, 9, 30)];
        // Each installment is the sum of that term across all lines. Because each line's split
        // adds up to its fee, the three totals add up to Total.
        var installments = new[] { 0, 1, 2 }.Select(i => lines.Sum(l => l.Installments[i])).ToList();

        return new AlcoholFeePlan(
            salesYear, feeYear, lines, total, dueDates, installments,
            DeclarationDue: new DateOnly(feeYear, 1, 31),
            LateDeadline: new DateOnly(feeYear, 1, 31).AddDays(30),
            TariffId: tariff.Id,
            PendingTariffId: pending?.Id,
            AmendmentTotal: pending is null ? null : lines.Sum(l => l.AmendedFee ?? 0));
    }

    public static IReadOnlyList<decimal> Split(decimal fee)
    {
        // Each of the first two terms is a third rounded down to cents, and the last takes the
        // remainder, e.g. 100.00 splits into 33.33, 33.33 and 33.34.
        var perTerm = Math.Floor(fee / 3 * 100) / 100;
        return [perTerm, perTerm, fee - 2 * perTerm];
    }
}
