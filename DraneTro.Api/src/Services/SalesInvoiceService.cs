/*
 * Turns typed billing calls into HTTP requests on the shared IApiClient and returns its task
 * unchanged. List methods build query strings from filter objects and add only the parameters that
 * are set; the other methods fill a route template with an id or an environment name. JSON results
 * come back wrapped in ApiResult, while PDF, XML and UPO downloads go through GetBytesAsync and
 * return raw bytes. Action endpoints that need no payload post a null body.
 */
using System.Globalization;
using DraneTro.Api.Core;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Printer;

namespace DraneTro.Api.Services;

// Client for the billing API (mounted at /api/billing): sales documents, purchases,
// taxpayer/VIES lookups, printouts, number series and KSeF credentials.
public class SalesInvoiceService
{
    private readonly IApiClient _api;

    public SalesInvoiceService(IApiClient api) => _api = api;

    public Task<ApiResult<PagedResult<SalesDocumentSummaryDto>>> GetAllAsync(SalesDocumentListFilter filter)
    {
        // Page and page size are always sent, and the optional filters follow in a fixed order;
        // for example, page 2, size 25 and only a search of " abc " yield
        // page=2&pageSize=25&search=abc.
        var query = new List<string> { $"page={filter.Page}", $"pageSize={filter.PageSize}" };
        // Dates use the invariant culture, so the query always carries yyyy-MM-dd, independent of
        // the UI culture.
        if (filter.From is { } from) query.Add($"from={from.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
        if (filter.To is { } to) query.Add($"to={to.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
        // A whitespace-only search is dropped; any other search is trimmed and percent-escaped, so
        // characters such as & or spaces cannot split the query.
        if (!string.IsNullOrWhiteSpace(filter.Search)) query.Add($"search={Uri.EscapeDataString(filter.Search.Trim())}");
        // Kind and order id are written in their default ToString form, without escaping.
        if (filter.Kind is { } kind) query.Add($"kind={kind}");
        if (filter.OrderId is { } orderId) query.Add($"orderId={orderId}");
        // The attention flag is added only when true; false adds nothing rather than
        // attention=false.
        if (filter.NeedsAttention) query.Add("attention=true");
        if (filter.CorrectsDocumentId is { } corrects) query.Add($"corrects={corrects}");

        // string.Join puts & between the parts; page and page size always come first, so the list
        // is never empty and something always follows the ?.
        return _api.GetAsync<PagedResult<SalesDocumentSummaryDto>>("/api/billing/invoices?" + string.Join('&', query));
    }

    // === Purchases ===

    public Task<ApiResult<PagedResult<PurchaseInvoiceSummaryDto>>> GetPurchasesAsync(PurchaseInvoiceListFilter filter)
    {
        var query = new List<string> { $"page={filter.Page}", $"pageSize={filter.PageSize}" };
        // Status comes first among the optional filters and is written in its default ToString
        // form, without escaping.
        if (filter.Status is { } status) query.Add($"status={status}");
        if (filter.From is { } from) query.Add($"from={from.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
        if (filter.To is { } to) query.Add($"to={to.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
        if (!string.IsNullOrWhiteSpace(filter.Search)) query.Add($"search={Uri.EscapeDataString(filter.Search.Trim())}");
        return _api.GetAsync<PagedResult<PurchaseInvoiceSummaryDto>>("/api/billing/purchases?" + string.Join('&', query));
    }

    public Task<ApiResult<PurchaseInvoiceDto>> GetPurchaseAsync(Guid id)
        => _api.GetAsync<PurchaseInvoiceDto>("/api/billing/purchases/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// Downloads return the raw byte array from GetBytesAsync instead of an ApiResult, so callers
    /// get the file bytes with no status wrapper.
    /// </summary>
    public Task<byte[]> GetPurchaseXmlAsync(Guid id) => _api.GetBytesAsync("/api/billing/purchases/{id}/xml".Replace("{id}", id.ToString()));

    public Task<byte[]> GetPurchasePdfAsync(Guid id) => _api.GetBytesAsync("/api/billing/purchases/{id}/pdf".Replace("{id}", id.ToString()));

    // Review-flow action: sets the status of a purchase invoice.
    public Task<ApiResult<PurchaseInvoiceSummaryDto>> SetPurchaseStatusAsync(Guid id, SetPurchaseInvoiceStatusRequest request)
        => _api.PutAsync<PurchaseInvoiceSummaryDto>("/api/billing/purchases/{id}/status".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// Sync needs no payload, so null is passed as the body.
    /// </summary>
    public Task<ApiResult<PurchaseSyncResultDto>> SyncPurchasesAsync()
        => _api.PostAsync<PurchaseSyncResultDto>("/api/billing/purchases/sync", null);

    public Task<ApiResult<int>> GetAttentionCountAsync() => _api.GetAsync<int>("/api/billing/invoices/attention-count");

    // Orders that can still be invoiced within a date range, paged and optionally
    // narrowed by a search text.
    public Task<ApiResult<PagedResult<InvoiceableOrderDto>>> GetInvoiceableOrdersAsync(
        DateOnly from, DateOnly to, string? search, int page, int pageSize)
    {
        // Unlike the filter-based lists, both dates and the paging values are required here and
        // always sent, in the order from, to, page, pageSize.
        var query = new List<string>
        {
            $"from={from.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}",
            $"to={to.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}",
            $"page={page}", $"pageSize={pageSize}"
        };
        // Search follows the same rule as the other lists: a blank value is left out, and any
        // other value is trimmed and escaped.
        if (!string.IsNullOrWhiteSpace(search)) query.Add($"search={Uri.EscapeDataString(search.Trim())}");
        return _api.GetAsync<PagedResult<InvoiceableOrderDto>>("/api/billing/invoiceable-orders?" + string.Join('&', query));
    }

    public Task<ApiResult<SalesDocumentDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<SalesDocumentDto>("/api/billing/invoices/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<SalesDocumentDto>> IssueFromOrdersAsync(IssueInvoiceFromOrdersRequest request)
        => _api.PostAsync<SalesDocumentDto>("/api/billing/invoices/from-orders", request);

    // === Taxpayers / VIES ===

    public Task<ApiResult<ViesCheckDto>> CheckViesAsync(string country, string number)
        => _api.GetAsync<ViesCheckDto>($"/api/billing/vies/check?country={Uri.EscapeDataString(country)}&number={Uri.EscapeDataString(number)}");

    /// <summary>
    /// The tax number is escaped before it is appended, so a value with spaces or symbols stays
    /// inside the nip parameter.
    /// </summary>
    public Task<ApiResult<TaxpayerLookupDto>> LookupTaxpayerAsync(string nip)
        => _api.GetAsync<TaxpayerLookupDto>("/api/billing/taxpayers/lookup?nip=" + Uri.EscapeDataString(nip));

    public Task<ApiResult<InvoicePrintoutJobData>> GetPrintoutAsync(Guid id)
        => _api.GetAsync<InvoicePrintoutJobData>("/api/billing/invoices/{id}/printout".Replace("{id}", id.ToString()));

    public Task<ApiResult<SalesDocumentDto>> IssueStandaloneAsync(IssueStandaloneInvoiceRequest request)
        => _api.PostAsync<SalesDocumentDto>("/api/billing/invoices/standalone", request);

    /// <summary>
    /// The id names the document being corrected and goes into the route, while the request body
    /// carries the correction data.
    /// </summary>
    public Task<ApiResult<SalesDocumentDto>> CorrectAsync(Guid id, CorrectInvoiceRequest request)
        => _api.PostAsync<SalesDocumentDto>("/api/billing/invoices/{id}/corrections".Replace("{id}", id.ToString()), request);

    public Task<byte[]> GetPdfAsync(Guid id) => _api.GetBytesAsync("/api/billing/invoices/{id}/pdf".Replace("{id}", id.ToString()));

    public Task<byte[]> GetXmlAsync(Guid id) => _api.GetBytesAsync("/api/billing/invoices/{id}/xml".Replace("{id}", id.ToString()));

    public Task<byte[]> GetUpoAsync(Guid id) => _api.GetBytesAsync("/api/billing/invoices/{id}/upo".Replace("{id}", id.ToString()));

    /// <summary>
    /// The recipient string is wrapped in an EmailInvoiceRequest, so callers pass only the address.
    /// </summary>
    public Task<ApiResult<InvoiceEmailDto>> EmailAsync(Guid id, string to)
        => _api.PostAsync<InvoiceEmailDto>("/api/billing/invoices/{id}/email".Replace("{id}", id.ToString()), new EmailInvoiceRequest(to));

    // Retries the KSeF submission of the document right away.
    public Task<ApiResult<KsefSubmissionDto>> RetryKsefAsync(Guid id)
        => _api.PostAsync<KsefSubmissionDto>("/api/billing/invoices/{id}/ksef/retry".Replace("{id}", id.ToString()), null);

    // === Number series ===

    public Task<ApiResult<List<NumberSeriesDto>>> GetSeriesAsync() => _api.GetAsync<List<NumberSeriesDto>>("/api/billing/series");

    /// <summary>
    /// Series are saved with a PUT to the collection route, with no id in the path.
    /// </summary>
    public Task<ApiResult<NumberSeriesDto>> SetSeriesAsync(SetNumberSeriesRequest request)
        => _api.PutAsync<NumberSeriesDto>("/api/billing/series", request);

    // === KSeF credentials ===

    public Task<ApiResult<List<KsefCredentialDto>>> GetCredentialsAsync()
        => _api.GetAsync<List<KsefCredentialDto>>("/api/billing/ksef/credentials");

    /// <summary>
    /// Credentials and certificates are both saved with PUT, and both return the resulting
    /// KsefCredentialDto.
    /// </summary>
    public Task<ApiResult<KsefCredentialDto>> SaveCredentialAsync(SaveKsefCredentialRequest request)
        => _api.PutAsync<KsefCredentialDto>("/api/billing/ksef/credentials", request);

    public Task<ApiResult<KsefCredentialDto>> SaveCertificateAsync(SaveKsefCertificateRequest request)
        => _api.PutAsync<KsefCredentialDto>("/api/billing/ksef/credentials/certificate", request);

    /// <summary>
    /// Posts with a null body, so the route is the only input.
    /// </summary>
    public Task<ApiResult<KsefCredentialDto>> CreateTestCertificateAsync()
        => _api.PostAsync<KsefCredentialDto>("/api/billing/ksef/credentials/test-certificate", null);

    // Deletes a test invoice.
    public Task<ApiResult<bool>> DeleteTestDocumentAsync(Guid id)
        => _api.DeleteAsync("/api/billing/invoices/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// Enum ToString gives the member name, so the route carries the environment's name rather than
    /// its number.
    /// </summary>
    public Task<ApiResult<bool>> DeleteCredentialAsync(InvoiceEnvironment environment)
        => _api.DeleteAsync("/api/billing/ksef/credentials/{environment}".Replace("{environment}", environment.ToString()));

    /// <summary>
    /// The connection test uses the same environment-name route with /test appended and posts a
    /// null body.
    /// </summary>
    public Task<ApiResult<KsefConnectionTestDto>> TestConnectionAsync(InvoiceEnvironment environment)
        => _api.PostAsync<KsefConnectionTestDto>("/api/billing/ksef/credentials/{environment}/test".Replace("{environment}", environment.ToString()), null);
}
