/*
 * Turns a computed alcohol fee plan, the declarant's profile and the venue's details into the
 * section-by-section content of the Polish declaration of alcohol sales value. Build adds sections
 * in a fixed printed order: declarant data, permits, sales per category with a total, signature
 * lines, an informational fee table only when some fee is payable, and explanatory notes. Small
 * private helpers render amounts, rates, dates and category headings as Polish text. Passing
 * correctsFiledOn turns the document into a correction: the title changes and a first row names
 * the earlier filing date.
 */
using System.Globalization;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

public static class AlcoholDeclarationDocument
{
    /// <summary>
    /// Polish culture for the amounts the declaration prints, with a comma decimal separator.
    /// </summary>
    public static readonly CultureInfo Polish = CultureInfo.GetCultureInfo("pl-PL");

    /// <summary>
    /// Blank fills any missing value so no cell prints empty; Dots leaves a line to be filled in by
    /// hand on paper.
    /// </summary>
    private const string Blank = "—";
    private const string Dots = "……………………………………";

    /// <summary>
    /// The declaration of the value of alcohol sales, structured for the document generator:
    /// the declarant's details and permits, the value of sales declared, the annual fees worked
    /// out as informational figures with their due dates, and the filing rules of
    /// Art. 18 ust. 12a/12b.
    /// </summary>
    public static AlcoholSalesPdfRequest Build(
        AlcoholFeePlan plan,
        AlcoholDeclarationProfile profile,
        Venue venue,
        DateOnly? correctsFiledOn = null)
    {
        // Sections print in the order they are added here, so reordering these steps reorders the
        // document.
        var sections = new List<AlcoholSalesPdfSection>();

        // A blank or whitespace-only profile value falls through to the venue's value. The
        // point-of-sale address then falls back to Blank, while the registered-office row below
        // uses only the venue address.
        var holderName = Text(profile.HolderName) ?? venue.Name;
        var saleAddress = Text(profile.PointOfSaleAddress) ?? Text(venue.Address) ?? Blank;

        // The optional correction and authority rows come before the fixed four, so this table has
        // four to six rows.
        var holder = new List<IReadOnlyList<string>>();
        if (correctsFiledOn is { } filed)
        {
            holder.Add(["Rodzaj oświadczenia", $"korekta oświadczenia za rok {plan.SalesYear} złożonego {Date(filed)}"]);
        }

        if (Text(profile.Authority) is { } authority)
        {
            holder.Add(["Organ", authority]);
        }

        holder.Add(["Przedsiębiorca (imię i nazwisko / firma)", holderName]);
        holder.Add(["Adres siedziby", Text(venue.Address) ?? Blank]);
        holder.Add(["NIP", Text(venue.Nip) ?? Blank]);
        holder.Add(["Adres punktu sprzedaży", saleAddress]);

        // The two empty headings give a two-column label/value table with no visible header text.
        sections.Add(new AlcoholSalesPdfSection("Dane przedsiębiorcy", ["", ""], holder));

        // The holder's permits valid in the sales year or the fee year, with their validity.
        sections.Add(new AlcoholSalesPdfSection("Zezwolenia na sprzedaż napojów alkoholowych",
            ["Rodzaj napojów alkoholowych", "Numer zezwolenia", "Ważne od", "Ważne do"],
            profile.Permits
                .Where(p => p.DaysValidIn(plan.SalesYear) > 0 || p.DaysValidIn(plan.FeeYear) > 0)
                .OrderBy(p => p.Category).ThenBy(p => p.ValidFrom)
                .Select(p => (IReadOnlyList<string>)[
                    Kind(p.Category) + Scope(p.Scope),
                    Text(p.Number) ?? Blank,
                    Date(p.ValidFrom),
                    Date(p.ValidTo)])
                .DefaultIfEmpty([Blank, Blank, Blank, Blank])
                .ToList()));

        // Every category in AlcoholFeePlanner.Categories gets a row, even one with zero sales.
        // First throws if the plan lacks a line for a category, so the plan must hold one line per
        // listed category. The total sums all plan lines.
        var salesRows = AlcoholFeePlanner.Categories
            .Select(c => (IReadOnlyList<string>)[
                Kind(c),
                Money(plan.Lines.First(l => l.Category == c).SalesValue)])
            .Append((IReadOnlyList<string>)["Razem", Money(plan.Lines.Sum(l => l.SalesValue))])
            .ToList();
        sections.Add(new AlcoholSalesPdfSection(
            $"Wartość sprzedaży napojów alkoholowych w punkcie sprzedaży w roku {plan.SalesYear} (zł)",
            ["Rodzaj napojów alkoholowych", "Wartość sprzedaży brutto (zł)"],
            salesRows,
            BoldLastRow: true));

        // The signature block is always printed, as a single row of dotted lines.
        sections.Add(new AlcoholSalesPdfSection("Podpis",
            ["Miejscowość i data", "Czytelny podpis przedsiębiorcy"],
            [[Dots, Dots]]));

        // Indexing assumes at least three due dates and, for each payable line, at least three
        // installments. Lines with any other status are left out of the fee table.
        var due = plan.InstallmentDueDates;
        var fee = plan.Lines
            .Where(l => l.Status == AlcoholFeeStatus.Payable)
            .Select(l => (IReadOnlyList<string>)[
                Kind(l.Category),
                Money(l.SalesValue),
                Basis(l),
                Money(l.Fee),
                Money(l.Installments[0]),
                Money(l.Installments[1]),
                Money(l.Installments[2])])
            .ToList();
        // With no payable line the whole fee section is omitted, including its total row. In the
        // total row, the sales and basis columns are left empty.
        if (fee.Count > 0)
        {
            fee.Add(["Razem", "", "", Money(plan.Total),
                Money(plan.InstallmentTotals[0]), Money(plan.InstallmentTotals[1]), Money(plan.InstallmentTotals[2])]);
            sections.Add(new AlcoholSalesPdfSection(
                $"Wyliczenie opłaty za korzystanie z zezwoleń w roku {plan.FeeYear} (informacyjnie)",
                ["Rodzaj", "Sprzedaż (zł)", "Podstawa", "Opłata roczna (zł)",
                    "I rata do " + Date(due[0]), "II rata do " + Date(due[1]), "III rata do " + Date(due[2])],
                fee,
                BoldLastRow: true));
        }

        // The filing and payment rules of Art. 18 ust. 12a/12b.
        List<IReadOnlyList<string>> notes =
        [
            ["Wartość sprzedaży to kwota należna sprzedawcy za sprzedane napoje alkoholowe, z uwzględnieniem podatku od towarów i usług oraz podatku akcyzowego."],
            [$"Oświadczenie składa się do {Date(plan.DeclarationDue)}. W ciągu kolejnych 30 dni (do {Date(plan.LateDeadline)}) można je złożyć tylko wraz z jednoczesnym wniesieniem opłaty dodatkowej w wysokości 30% opłaty określonej w art. 11¹ ust. 2 ustawy{LateSurcharges(plan)}; po tym terminie zezwolenie wygasa (art. 18 ust. 12a)."],
            [$"Opłatę wnosi się jednorazowo do {Date(due[0])} albo w trzech równych ratach do {Date(due[0])}, {Date(due[1])} i {Date(due[2])}. Rata wniesiona w ciągu 30 dni po terminie wymaga powiększenia o 30% tej raty (art. 18 ust. 12b)."],
        ];

        // The proportional-fee note appears only when at least one line was prorated by days of
        // permit validity.
        if (plan.Lines.Any(l => l.IsProportional))
        {
            notes.Add(["Dla zezwolenia wygasającego w trakcie roku opłatę wyliczono proporcjonalnie do liczby dni ważności zezwolenia w tym roku."]);
        }

        // A pending tariff is announced, not in force: state the figure it would bring under the
        // rates it proposes, so the declarant checks it with the municipality.
        if (AlcoholTariffs.ById(plan.PendingTariffId) is { } pending)
        {
            // The pending tariff's figure is AmendmentTotal, printed as 0,00 when the plan holds
            // no value for it.
            notes.Add([
                $"Opłaty wyliczono według stawek obowiązujących w dniu sporządzenia. Według stawek przewidzianych w akcie, który nie został jeszcze opublikowany ({pending.LegalSource}: opłaty stałe {Money(pending.LowStrength.FixedFee)} zł i {Money(pending.Spirits.FixedFee)} zł, stawki {Rate(pending.LowStrength.RatePercent)}% i {Rate(pending.Spirits.RatePercent)}% wartości sprzedaży), opłata za rok {plan.FeeYear} wyniosłaby {Money(plan.AmendmentTotal.GetValueOrDefault())} zł — wysokość opłaty należy sprawdzić w urzędzie gminy.",
            ]);
        }

        // This reminder is always the last note.
        notes.Add(["Wartości wyliczono z danych sprzedaży systemu kasowego dla jednego punktu sprzedaży. Przed złożeniem sprawdź je oraz zgodność z formularzem udostępnianym przez urząd gminy."]);
        sections.Add(new AlcoholSalesPdfSection("Objaśnienia", [""], notes));

        // The last argument hands the generator the pl-PL culture name, so the rendering uses the
        // same conventions as the amounts formatted here.
        return new AlcoholSalesPdfRequest(
            $"{(correctsFiledOn is null ? "Oświadczenie" : "Korekta oświadczenia")} o wartości sprzedaży napojów alkoholowych w roku {plan.SalesYear}",
            "na podstawie art. 11¹ ust. 4 ustawy z dnia 26 października 1982 r. o wychowaniu w trzeźwości i przeciwdziałaniu alkoholizmowi",
            "Wygenerowano",
            sections,
            Polish.Name);
    }

    /// <summary>The category's declaration heading, as the municipality's form words it.</summary>
    public static string Kind(AlcoholCategory category) => category switch
    {
        AlcoholCategory.A => "A — do 4,5% zawartości alkoholu oraz piwo",
        AlcoholCategory.B => "B — powyżej 4,5% do 18% zawartości alkoholu (z wyjątkiem piwa)",
        _ => "C — powyżej 18% zawartości alkoholu",
    };

    /// <summary>
    /// Any scope other than the two listed adds no suffix, so the permit row shows only the
    /// category heading.
    /// </summary>
    private static string Scope(AlcoholPermitScope scope) => scope switch
    {
        AlcoholPermitScope.OnPremises => " (do spożycia w miejscu sprzedaży)",
        AlcoholPermitScope.OffPremises => " (do spożycia poza miejscem sprzedaży)",
        _ => "",
    };

    /// <summary>
    /// At most one decimal place with a decimal comma: 1.44m becomes "1,4" and 2m becomes "2".
    /// </summary>
    private static string Rate(decimal percent) => percent.ToString("0.#", Polish);

    /// <summary>How a category's fee was worked out: its rate against the sales-value band.</summary>
    private static string Basis(AlcoholFeeLine line)
    {
        // A percentage estimate reads, for example, "1,4% wartości sprzedaży (powyżej 37 500,00
        // zł)". A prorated line appends its days, for example "; proporcjonalnie 120/365 dni".
        var estimate = line.Estimate;
        var basis = estimate.IsPercentage
            ? $"{Rate(estimate.RatePercent)}% wartości sprzedaży (powyżej {Money(estimate.Threshold)} zł)"
            : $"opłata stała (sprzedaż do {Money(estimate.Threshold)} zł)";
        return line.IsProportional ? $"{basis}; proporcjonalnie {line.DaysValid}/{line.DaysInYear} dni" : basis;
    }

    private static string LateSurcharges(AlcoholFeePlan plan)
    {
        // Lists the late-filing surcharge of each prorated line using the enum name, for example
        // "A: 150,00 zł". Value throws if a prorated line has no surcharge. With no prorated lines
        // it returns an empty string, so the note reads without the parenthesis.
        var parts = plan.Lines
            .Where(l => l.IsProportional)
            .Select(l => $"{l.Category}: {Money(l.LateFilingSurcharge!.Value)} zł")
            .ToList();
        return parts.Count == 0 ? "" : " (za każde zezwolenie — " + string.Join("; ", parts) + ")";
    }

    /// <summary>
    /// Trims the value and maps null, empty or whitespace-only strings to null, so the ?? fallbacks
    /// in Build take over.
    /// </summary>
    private static string? Text(string? value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Uses two decimals, Polish digit grouping and a decimal comma, so 1234.5m becomes "1 234,50".
    /// </summary>
    private static string Money(decimal value) => value.ToString("#,##0.00", Polish);

    /// <summary>
    /// Fixed day.month.year order with zero padding, under the invariant culture so the server's
    /// culture cannot alter the result.
    /// </summary>
    private static string Date(DateOnly date) => date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);

    /// <summary>
    /// A missing date, such as an open-ended permit's ValidTo, prints as Blank.
    /// </summary>
    private static string Date(DateOnly? date) => date is { } d ? Date(d) : Blank;

    /// <summary>
    /// The company half of the declaration's fields: which legal person runs the premises
    /// and where. The holder's permits come separately, from the
    /// <see cref="AlcoholDeclarationProfile"/>.
    /// </summary>
    public sealed record Venue(string Name, string? Address, string? Nip);
}
