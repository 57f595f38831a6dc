/*
 * Sends supplier invoices to the inventory invoice endpoints. Analyze and receive post JSON
 * requests, while scan builds a multipart upload from raw file bytes.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

/// <summary>
/// Supplier invoices — analyze, scan and receive wrappers over the
/// backend's <c>/api/inventory/invoices</c> endpoints.
/// </summary>
public class InvoiceService
{
    private readonly IApiClient _api;

    public InvoiceService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<AnalyzeInvoiceResponse>> AnalyzeAsync(AnalyzeInvoiceRequest request)
        => _api.PostAsync<AnalyzeInvoiceResponse>("/api/inventory/invoices/analyze", request);

    /// <summary>
    /// Invoice scan: uploads the invoice file as multipart form data.
    /// </summary>
    public async Task<ApiResult<ScanInvoiceResultDto>> ScanAsync(
        byte[] file, string fileName, string contentType,
        CancellationToken cancellationToken = default)
    {
        // Disposing the form when the method ends also disposes the byte content added to it.
        using var form = new MultipartFormDataContent();
        var content = new ByteArrayContent(file);
        // The caller's content type is set on the file part; an invalid media type string throws
        // here, before anything is sent.
        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
        form.Add(content, "file", fileName);

        // The call is awaited, not returned directly, so the form is not disposed until the post
        // has finished.
        return await _api.PostFormAsync<ScanInvoiceResultDto>(
            "/api/inventory/invoices/scan", form, cancellationToken);
    }

    public Task<ApiResult<ReceiveInvoiceResponse>> ReceiveAsync(ReceiveInvoiceRequest request)
        => _api.PostAsync<ReceiveInvoiceResponse>("/api/inventory/invoices/receive", request);
}
