/*
 * A view model for one sales document's detail screen. LoadAsync fetches the document and, for an
 * invoice, each correction issued against it, then rebuilds the correction form from both. The
 * flags that decide status, downloads, email, print, retry, delete and correction are computed
 * from Document, Corrections and profile permissions, so the partial OnXChanged hooks raise change
 * notifications for them. Each action sets IsBusy or IsSubmitting around one service call and
 * stores the error message on failure. Retry and email then replace Document with an updated copy.
 * The action methods return null or false while Document is null, so LoadAsync must succeed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Invoicing;

public partial class InvoiceDetailViewModel : ObservableObject
{
    private readonly SalesInvoiceService _invoices;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    /// <summary>
    /// Optional; while it is null, CanPrint is false and PrintAsync returns null.
    /// </summary>
    private readonly InvoicePrinter? _printer;

    /// <summary>
    /// Starts true so the screen shows loading until the first LoadAsync ends; LoadAsync clears it
    /// on both its failure and success paths.
    /// </summary>
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    /// <summary>
    /// Failures from retry and delete land here, kept apart from Error (load), EmailError and
    /// SubmitError.
    /// </summary>
    [ObservableProperty] private string? _actionError;
    [ObservableProperty] private bool _isBusy;
    [ObservableProperty] private SalesDocumentDto? _document;

    // Corrections already issued against this document, oldest first.
    [ObservableProperty] private List<SalesDocumentDto> _corrections = new();

    [ObservableProperty] private string _emailTo = string.Empty;
    [ObservableProperty] private string? _emailError;

    partial void OnIsBusyChanged(bool value) => OnPropertyChanged(nameof(CanSendEmail));
    /// <summary>
    /// Every flag raised in NotifyStatus derives from Document, so each replacement of Document
    /// (load, retry, email) refreshes them all.
    /// </summary>
    partial void OnDocumentChanged(SalesDocumentDto? value) => NotifyStatus();
    /// <summary>
    /// CanDelete requires an empty Corrections list, so it must be re-raised here.
    /// </summary>
    partial void OnCorrectionsChanged(List<SalesDocumentDto> value) => OnPropertyChanged(nameof(CanDelete));

    partial void OnEmailToChanged(string value)
    {
        OnPropertyChanged(nameof(EmailToInvalid));
        OnPropertyChanged(nameof(CanSendEmail));
    }

    /// <summary>
    /// Falls back to "invoice" when nothing is loaded; the preview flag goes to the name builder
    /// too.
    /// </summary>
    public string PdfFileName => InvoicesViewModel.PdfFileName(Document?.Number ?? "invoice", IsPdfPreview);

    // ---- correction form (built fresh per loaded document) ------------------

    public const int MaxReasonLength = 500;

    public InvoiceDetailViewModel(
        SalesInvoiceService invoices,
        IProfileService profile,
        ModuleService modules,
        InvoicePrinter? printer = null)
    {
        _invoices = invoices;
        _profile = profile;
        _modules = modules;
        _printer = printer;
    }

    /// <summary>
    /// Read from the services on each access; nothing in this class raises change notifications for
    /// these five.
    /// </summary>
    public bool IsLoggedIn => _profile.IsLoggedIn;
    public bool IsModuleOn => _modules.IsInvoicingEnabled;
    public bool CanView => _profile.HasPermission(Permission.ViewInvoices);
    public bool CanManage => _profile.HasPermission(Permission.ManageInvoices);
    public bool CanIssue => _profile.HasPermission(Permission.IssueInvoices);

    /// <summary>
    /// The KSeF state and hold reason are passed as null when the document or its KSeF data is
    /// missing.
    /// </summary>
    public InvoiceKsefStatus Status => InvoiceKsefStatusRules.Of(Document?.Ksef?.State, Document?.Ksef?.HoldReason);
    public bool IsCorrection => Document?.Kind == SalesDocumentKind.Correction;
    public bool IsLocal => Document?.IsLocal == true;

    public bool CanDownloadPdf => Document is not null;
    // Issued but not yet accepted by KSeF: the PDF is only a preview.
    public bool IsPdfPreview => Document is { IsLocal: false } && Status != InvoiceKsefStatus.Accepted;
    // The structured invoice — exists only once issued.
    public bool CanDownloadXml => Document is { IsLocal: false };
    // The KSeF status response — exists only once KSeF has acknowledged the invoice.
    public bool CanDownloadUpo => Document?.Ksef?.HasUpo == true;

    // A local draft, or one KSeF has accepted.
    public bool CanEmail => CanIssue && (IsLocal || Status == InvoiceKsefStatus.Accepted);
    public IReadOnlyList<InvoiceEmailDto> Emails => Document?.Emails ?? Array.Empty<InvoiceEmailDto>();

    // Off without a printer; otherwise InvoicePrinter decides which documents are printable.
    public bool CanPrint
        => _printer is not null && CanIssue
        && Document is { } d && InvoicePrinter.IsPrintable(d.IsLocal, d.Ksef?.State);

    /// <summary>
    /// Returns null when printing is not allowed, otherwise the printer's result. An order id is
    /// passed only when the document links exactly one order; with two order ids it sends null.
    /// IsBusy is reset in the finally block even if the printer call throws.
    /// </summary>
    public async Task<ApiResult<PrintJobDto?>?> PrintAsync()
    {
        if (!CanPrint || Document is not { } d) return null;

        IsBusy = true;
        try
        {
            return await _printer!.PrintAsync(
                d.Id, d.OrderIds.Count == 1 ? d.OrderIds[0] : null);
        }
        finally { IsBusy = false; }
    }

    // An invoice held back from KSeF may be resubmitted.
    public bool CanRetry => CanManage && Status == InvoiceKsefStatus.OnHold;

    // A test invoice KSeF never accepted, with no corrections against it,
    // may be deleted.
    public bool CanDelete =>
        CanManage && Document is { Environment: InvoiceEnvironment.Test } &&
        Status is InvoiceKsefStatus.Draft or InvoiceKsefStatus.OnHold &&
        Document.Ksef?.HoldReason != KsefHoldReason.UnknownUnresolved &&
        Corrections.Count == 0;

    // Only an invoice that is a draft or accepted, with some quantity left
    // on its lines, can be corrected.
    public bool CanCorrect =>
        CanManage && Document is { Kind: SalesDocumentKind.Invoice } &&
        Status is InvoiceKsefStatus.Draft or InvoiceKsefStatus.Accepted &&
        Lines.Any(l => l.CurrentQuantity != 0);

    public InventoryEffectState StockEffect => Document?.InventoryEffect ?? InventoryEffectState.NotApplicable;

    /// <summary>
    /// Raised from OnDocumentChanged for the flags that are computed rather than stored.
    /// </summary>
    private void NotifyStatus()
    {
        OnPropertyChanged(nameof(Status));
        OnPropertyChanged(nameof(IsCorrection));
        OnPropertyChanged(nameof(IsLocal));
        OnPropertyChanged(nameof(CanDownloadPdf));
        OnPropertyChanged(nameof(IsPdfPreview));
        OnPropertyChanged(nameof(CanDownloadXml));
        OnPropertyChanged(nameof(CanDownloadUpo));
        OnPropertyChanged(nameof(CanEmail));
        OnPropertyChanged(nameof(CanPrint));
        OnPropertyChanged(nameof(Emails));
        OnPropertyChanged(nameof(CanRetry));
        OnPropertyChanged(nameof(CanCorrect));
        OnPropertyChanged(nameof(CanDelete));
        OnPropertyChanged(nameof(ShowsStatusCard));
    }

    // Hides the status card for a local document with nothing to show on it.
    public bool ShowsStatusCard => !(IsLocal && !CanDelete && StockEffect == InventoryEffectState.NotApplicable);

    /// <summary>
    /// On a failed fetch Error takes the message and Document and Corrections keep their previous
    /// values. Corrections are listed with a page size of 200, filtered again here by
    /// CorrectsDocumentId, sorted by IssueDate, and fetched one by one in full because
    /// ResetCorrectionForm reads their Lines. A failed list call leaves the list empty, and a
    /// failed single fetch is skipped.
    /// </summary>
    public async Task LoadAsync(Guid id)
    {
        IsLoading = true;
        Error = null;

        var result = await _invoices.GetByIdAsync(id);
        if (!result.IsSuccess || result.Data is null)
        {
            Error = result.ErrorMessage;
            IsLoading = false;
            return;
        }

        // Only an invoice has corrections issued against it.
        var corrections = new List<SalesDocumentDto>();
        if (result.Data.Kind == SalesDocumentKind.Invoice)
        {
            var directCorrections = await _invoices.GetAllAsync(new SalesDocumentListFilter(
                Kind: SalesDocumentKind.Correction, CorrectsDocumentId: id, PageSize: 200));
            if (directCorrections.IsSuccess && directCorrections.Data is not null)
            {
                foreach (var r in directCorrections.Data.Items
                             .Where(r => r.CorrectsDocumentId == id)
                             .OrderBy(r => r.IssueDate))
                {
                    var c = await _invoices.GetByIdAsync(r.Id);
                    if (c is not null && c.IsSuccess && c.Data is not null) corrections.Add(c.Data);
                }
            }
        }

        // Corrections is set before Document so the CanDelete raised by OnDocumentChanged sees the
        // new list; the form reset comes after both because it reads both.
        Corrections = corrections;
        Document = result.Data;
        ResetCorrectionForm();
        IsLoading = false;
    }

    /// <summary>
    /// Each download yields null without a document, otherwise the bytes from the matching service
    /// call.
    /// </summary>
    public Task<byte[]?> DownloadPdfAsync() =>
        Document is null ? Task.FromResult<byte[]?>(null)
            : Guarded(() => _invoices.GetPdfAsync(Document.Id));

    public Task<byte[]?> DownloadXmlAsync() =>
        Document is null ? Task.FromResult<byte[]?>(null)
            : Guarded(() => _invoices.GetXmlAsync(Document.Id));

    public Task<byte[]?> DownloadUpoAsync() =>
        Document is null ? Task.FromResult<byte[]?>(null)
            : Guarded(() => _invoices.GetUpoAsync(Document.Id));

    // Invoice numbers may contain "/" — a path separator in a file name —
    // so keep only letters and digits.
    public string FileNameFor(string extension) =>
        string.Concat((Document?.Number ?? "invoice").Select(c => char.IsLetterOrDigit(c) ? c : '_')) + "." + extension;

    /// <summary>
    /// Clears ActionError and reports busy while the download runs, then returns the bytes as
    /// received.
    /// </summary>
    private async Task<byte[]?> Guarded(Func<Task<byte[]>> download)
    {
        IsBusy = true;
        ActionError = null;
        var bytes = await download();
        IsBusy = false;
        return bytes;
    }

    /// <summary>
    /// Allowed only for an on-hold invoice. On success the response's KSeF data replaces
    /// Document.Ksef through a with-expression, which makes a new Document and refreshes all status
    /// flags.
    /// </summary>
    public async Task<bool> RetryKsefAsync()
    {
        if (!CanRetry || Document is null) return false;

        IsBusy = true;
        ActionError = null;
        var result = await _invoices.RetryKsefAsync(Document.Id);
        IsBusy = false;

        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // The response carries the document's new KSeF status.
        Document = Document with { Ksef = result.Data };
        return true;
    }

    /// <summary>
    /// Returns true on success without changing Document.
    /// </summary>
    public async Task<bool> DeleteAsync()
    {
        if (!CanDelete || Document is null) return false;

        IsBusy = true;
        ActionError = null;
        var result = await _invoices.DeleteTestDocumentAsync(Document.Id);
        IsBusy = false;

        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        return true;
    }

    public bool EmailToInvalid => !EmailRules.IsValid(EmailTo);
    /// <summary>
    /// For example, a valid address while IsBusy is true still gives false until the current action
    /// ends.
    /// </summary>
    public bool CanSendEmail => CanEmail && !IsBusy && !string.IsNullOrWhiteSpace(EmailTo) && !EmailToInvalid;

    /// <summary>
    /// Prefills the address with the buyer's email, or empty if no document is loaded.
    /// </summary>
    public void BeginEmail()
    {
        EmailTo = Document?.Buyer.Email ?? string.Empty;
        EmailError = null;
    }

    /// <summary>
    /// Sends the trimmed address. On success the returned email record is appended to a new Emails
    /// list on a new Document, so Emails is raised again.
    /// </summary>
    public async Task<bool> SendEmailAsync()
    {
        if (!CanSendEmail || Document is null) return false;

        IsBusy = true;
        EmailError = null;
        var result = await _invoices.EmailAsync(Document.Id, EmailTo.Trim());
        IsBusy = false;

        if (!result.IsSuccess || result.Data is null)
        {
            EmailError = result.ErrorMessage;
            return false;
        }

        Document = Document with { Emails = [.. Emails, result.Data] };
        return true;
    }

    [ObservableProperty] private bool _isSubmitting;
    [ObservableProperty] private string? _submitError;

    partial void OnIsSubmittingChanged(bool value) => OnPropertyChanged(nameof(CanSubmitCorrection));

    /// <summary>
    /// Measured on trimmed text: 500 characters plus trailing spaces passes, while 501 characters
    /// fails.
    /// </summary>
    public bool ReasonTooLong => Reason.Trim().Length > MaxReasonLength;
    /// <summary>
    /// A full reversal needs only a reason; a partial correction also needs at least one changed
    /// line and no invalid line.
    /// </summary>
    public bool CanSubmitCorrection =>
        !IsSubmitting &&
        !string.IsNullOrWhiteSpace(Reason) &&
        !ReasonTooLong &&
        (FullReversal || (Lines.Any(l => l.IsChanged) && !Lines.Any(l => l.IsInvalid)));

    /// <summary>
    /// Edits to CorrectionLineRow do not notify this view model, so callers invoke this after
    /// changing a row.
    /// </summary>
    public void LineChanged() => OnPropertyChanged(nameof(CanSubmitCorrection));

    [ObservableProperty] private bool _fullReversal = true;
    [ObservableProperty] private string _reason = string.Empty;
    [ObservableProperty] private List<CorrectionLineRow> _lines = new();
    /// <summary>
    /// Sent with each correction request. Resubmitting the same form after a failure sends the same
    /// key, and every reset starts a new one.
    /// </summary>
    private Guid _correctionKey = Guid.NewGuid();

    partial void OnFullReversalChanged(bool value) => OnPropertyChanged(nameof(CanSubmitCorrection));

    partial void OnReasonChanged(string value)
    {
        OnPropertyChanged(nameof(ReasonTooLong));
        OnPropertyChanged(nameof(CanSubmitCorrection));
    }

    public void ResetCorrectionForm()
    {
        FullReversal = true;
        Reason = string.Empty;
        SubmitError = null;
        _correctionKey = Guid.NewGuid();

        // A line's current quantity accounts for every correction already
        // registered against it.
        var current = (Document?.Lines ?? Array.Empty<SalesDocumentLineDto>())
            .ToDictionary(l => l.LineNo, l => l.Quantity);

        foreach (var correction in Corrections.SelectMany(c => c.Lines))
            if (correction.CorrectsLineNo is { } no && current.ContainsKey(no))
                current[no] += correction.Quantity;

        Lines = (Document?.Lines ?? Array.Empty<SalesDocumentLineDto>())
            .Select(l => new CorrectionLineRow
            {
                LineNo = l.LineNo,
                Description = l.Description,
                UnitPrice = l.UnitPrice,
                CurrentQuantity = current[l.LineNo],
                NewQuantity = current[l.LineNo],
            })
            .ToList();

        // OnDocumentChanged raised CanCorrect while the old Lines were still in place, so it is
        // raised again after Lines is rebuilt.
        OnPropertyChanged(nameof(CanCorrect));
        OnPropertyChanged(nameof(CanSubmitCorrection));
    }

    /// <summary>
    /// Returns null when submission is not allowed. A full reversal sends no lines, while a partial
    /// one sends only the changed lines with their new quantities. The result goes back to the
    /// caller, and this method does not reload the document.
    /// </summary>
    public async Task<ApiResult<SalesDocumentDto>?> SubmitCorrectionAsync()
    {
        if (!CanSubmitCorrection || Document is null) return null;

        IsSubmitting = true;
        SubmitError = null;

        var request = new CorrectInvoiceRequest(
            FullReversal,
            FullReversal ? null : Lines
                .Where(l => l.IsChanged)
                .Select(l => new CorrectionLineRequest(l.LineNo, l.NewQuantity))
                .ToList(),
            Reason.Trim(),
            _correctionKey);

        var result = await _invoices.CorrectAsync(Document.Id, request);
        IsSubmitting = false;

        if (!result.IsSuccess)
            SubmitError = result.ErrorMessage;

        return result;
    }
}
