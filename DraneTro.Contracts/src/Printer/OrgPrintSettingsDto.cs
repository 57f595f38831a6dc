/*
 * Two immutable records carry an organization's print settings: one reports them, the other is
 * sent to change them. Both share the receipt and kitchen header/footer block arrays, the daily
 * report flag and the marketplace payment form.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Printer;

/// <summary>
/// Optional block arrays default to null, DailyReportEnforced to true and the payment form to
/// Deferred when the constructor omits them.
/// </summary>
public record OrgPrintSettingsDto(
    Guid Id,
    Guid OrganizationId,
    bool HasLogo,                      // logo binarni kelmaydi — faqat mavjudligi
    bool KitchenPrintEnabled,
    KdsLabelsDto KdsLabels,
    ReceiptFooterBlockDto[]? FooterBlocks = null,
    ReceiptFooterBlockDto[]? HeaderBlocks = null,
    ReceiptFooterBlockDto[]? KdsHeaderBlocks = null,
    ReceiptFooterBlockDto[]? OrderFooterBlocks = null,
    bool DailyReportEnforced = true,
    MarketplaceFiscalPaymentForm MarketplacePaymentForm =
        MarketplaceFiscalPaymentForm.Deferred);

/// <summary>
/// Has no Id, OrganizationId or HasLogo, so these can't be changed through this record. KdsLabels
/// may be null here but is required in the settings record.
/// </summary>
public record UpdateOrgPrintSettingsRequest(
    bool KitchenPrintEnabled = true,
    KdsLabelsDto? KdsLabels = null,
    ReceiptFooterBlockDto[]? FooterBlocks = null,
    ReceiptFooterBlockDto[]? HeaderBlocks = null,
    ReceiptFooterBlockDto[]? KdsHeaderBlocks = null,
    ReceiptFooterBlockDto[]? OrderFooterBlocks = null,
    bool DailyReportEnforced = true,
    MarketplaceFiscalPaymentForm MarketplacePaymentForm =
        MarketplaceFiscalPaymentForm.Deferred
);
