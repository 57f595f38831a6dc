using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

/// <summary>POST /order/vouchers body.</summary>
public record CreateVoucherRequest(
    [Required] string Code,
    [Required] string Name,
    string? Description,
    VoucherType Type,
    decimal Value,
    Guid? OfferItemId,
    string? OfferItemName,
    int? MaxUses,
    DateTime? ExpiresAt,
    /// <summary>
    /// Haupt-Kategorie-Scope. Wenn NULL UND subcategoryId NULL: Voucher gilt für
    /// die ganze Bestellung. Siehe IVoucherService.DetermineScope.
    /// </summary>
    Guid? CategoryId = null,
    /// <summary>
    /// Sub-Kategorie-Scope. Wenn gesetzt, gilt der Voucher nur für Positionen
    /// in dieser Subcategory.
    /// </summary>
    Guid? SubcategoryId = null,
    /// <summary>Optional: Voucher gilt erst ab diesem Zeitpunkt.</summary>
    DateTime? StartsAt = null,
    /// <summary>
    /// Max Positionen pro Billing-Check bei Anwendung. NULL = unbegrenzt.
    /// 1 = "Nur 1x pro Check anwendbar" (auch wenn mehrere qualifizierende
    /// Positionen im Check sind).
    /// </summary>
    int? MaxPositionsPerCheck = null,
    /// <summary>
    /// Kann bei Online-Bestellungen (Self-Service) verwendet werden?
    /// POS-Voucher werden bei der jeweiligen POS-Bestellung angewendet und
    /// D-Trust-XML-signiert; Online-Voucher haben später eine andere
    /// Signatur-Anforderung. Aktuell nur POS.
    /// </summary>
    bool UsableOnline = false);

/// <summary>Gutschein-DTO.</summary>
public record VoucherDto(
    Guid Id, string Code, string Name, string? Description,
    VoucherType Type, decimal Value, Guid? OfferItemId, string? OfferItemName,
    bool IsActive, int? MaxUses, int UsedCount,
    DateTime? ExpiresAt, DateTime CreatedAt,
    Guid? CategoryId = null, Guid? SubcategoryId = null,
    DateTime? StartsAt = null, int? MaxPositionsPerCheck = null,
    bool UsableOnline = false,
    /// <summary>Anzahl aktuell inflight reservierter Voucher-Uses.
    /// Reservations entstehen wenn die POS-Position des Vouchers angelegt wird
    /// und greifen weg, sobald der Voucher zugewiesen (UsedCount++) oder die
    /// POS-Position storniert wird. Verfügbare Slots:
    /// MaxUses - (UsedCount + ReservedCount).</summary>
    int ReservedCount = 0);
