using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Billing;

/// <summary>
/// Czy kopia FV trafia mailem do nabywcy. Domyślnie:
///  – firma z obcym NIP-em (WNT-EU) – FV jedzie na mejla,
///  – firma z polskim NIP-em – bez wysyłki (faktura jest w KSeF),
///  – pozostali nabywcy – wysyłka.
/// <c>SendCopy</c> w <see cref="InvoiceBuyerDto"/> pozwala operatorowi zmienić decyzję.
/// </summary>
public static class InvoiceCopyRules
{
    /// <summary>
    /// Used as the tax-number country when none is given and compared ignoring case, so null, "PL"
    /// and "pl" all mean domestic. An empty string is not null and counts as foreign, so the copy
    /// is sent.
    /// </summary>
    public const string PolandCode = "PL";

    /// <summary>
    /// Domyślna flaga `SendCopy`. Firma dostaje wysyłkę tylko przy obcym kraju NIP-u
    /// (brak kraju = PL, wielkość liter bez znaczenia); pozostali nabywcy zawsze.
    /// </summary>
    public static bool SendsByDefault(InvoiceBuyerKind kind, string taxIdCountry)
        => kind != InvoiceBuyerKind.Business
           || !string.Equals(taxIdCountry ?? InvoiceCopyRules.PolandCode, InvoiceCopyRules.PolandCode,
               StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Wariant liczony z danych klienta (nazwa firmy i NIP). Firma z polskim NIP-em albo
    /// bez NIP-u dostaje `send=false`; wszystko inne `send=true`.
    /// </summary>
    public static bool SendsByDefaultForClient(string companyName, string taxId)
    {
        bool companyPresent = !string.IsNullOrWhiteSpace(companyName) || !string.IsNullOrWhiteSpace(taxId);
        // A blank tax number counts as Polish here, so that a named company without one is not
        // sent a copy.
        bool polishTaxId = string.IsNullOrWhiteSpace(taxId) || TaxIdRules.LooksLikePolishNip(taxId);
        // A buyer with neither name nor tax number counts as a private buyer, so the copy is sent.
        // A company name with a blank tax number is treated as Polish, so nothing is sent. A
        // foreign tax number is sent.
        return !(companyPresent && polishTaxId);
    }

    /// <summary>
    /// Faktury spoza KSeF (<paramref name="viaKsef"/>=false) zawsze dostają <c>send=true</c>;
    /// pozostałe – jak w <see cref="SendsByDefault(InvoiceBuyerKind, string)"/>.
    /// </summary>
    public static bool SendsByDefault(InvoiceBuyerKind kind, string taxIdCountry, bool viaKsef)
        => !viaKsef || InvoiceCopyRules.SendsByDefault(kind, taxIdCountry);

    /// <summary>
    /// Ostateczna decyzja: decyzja operatora ma pierwszeństwo; <c>null</c> oznacza
    /// domyślną flagę wg `SendsByDefault(kind, taxIdCountry, viaKsef)`.
    /// </summary>
    public static bool ShouldSend(InvoiceBuyerKind kind, string taxIdCountry, bool? choice,
        bool viaKsef = true)
        => choice.HasValue
           ? choice.Value
           : InvoiceCopyRules.SendsByDefault(kind, taxIdCountry, viaKsef);
}

/// <summary>
/// Kind drives the default decision. Only Business is checked against TaxIdCountry; every other
/// kind is sent a copy unless SendCopy says otherwise.
/// </summary>
public record InvoiceBuyerDto(
    InvoiceBuyerKind Kind,
    string? Name,
    string? TaxId,
    string? TaxIdCountry,
    string? Address,
    string? CountryCode,
    string? Email,
    Guid? ClientId,
    // Czy kopia faktury trafia mailem do nabywcy; null = domyślna decyzja
    // wg InvoiceCopyRules.ShouldSend.
    bool? SendCopy = null);

public record ViesCheckDto(
    ViesStatus Status,
    string Country,
    string VatNumber,
    string? Name,
    string? Address,
    string? ConsultationNumber,
    DateTimeOffset CheckedAt,
    string? Message = null);

public record IssueInvoiceFromOrdersRequest(
    IReadOnlyList<Guid> OrderIds,
    InvoiceBuyerDto Buyer,
    Guid IdempotencyKey);

public record StandaloneInvoiceLineRequest(
    SalesLineSource Source,
    Guid? SourceId,
    Guid? VariantId,
    string Description,
    decimal Quantity,
    decimal UnitPrice,
    Guid TaxId,
    string? Unit = null);
