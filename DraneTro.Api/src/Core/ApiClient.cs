/*
 * Wraps an injected HttpClient so callers get an ApiResult instead of exceptions. It unwraps the
 * server's data/error JSON envelope and raises toasts for server and network failures. Every JSON
 * call funnels into one of three private senders: SendAsync for typed results, SendVoidAsync when
 * only success matters, and SendFormAsync for multipart uploads. The byte methods return raw
 * content or null. Error responses with a status below 500 come back without a toast, leaving them
 * for the caller to present.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using DraneTro.Api.Core.Handlers;
using DraneTro.Contracts.Common;
using DraneTro.Lib.Services;

namespace DraneTro.Api.Core;

public class ApiClient : IApiClient
{
    /// <summary>
    /// Web defaults give camelCase names and case-insensitive reading, and enums are written as
    /// their names rather than numbers. The same options serve request bodies and response
    /// envelopes, so both sides use one naming scheme.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() }
    };

    private readonly HttpClient _http;
    private readonly IToastService _toast;

    public ApiClient(HttpClient http, IToastService toast)
    {
        _http  = http;
        _toast = toast;
    }

    public Task<ApiResult<T>> GetAsync<T>(string url)
        => SendAsync<T>(HttpMethod.Get, url);

    public Task<ApiResult<bool>> GetAsync(string url)
        => SendVoidAsync(HttpMethod.Get, url);

    /// <summary>
    /// With throwOnFailure, the failure has already been toasted (unless silent) before it is
    /// raised as an HttpRequestException carrying the error message.
    /// </summary>
    public async Task<ApiResult<T>> PostAsync<T>(string url, object? body = null, bool silent = false,
        bool throwOnFailure = false, bool allowAnonymous = false)
    {
        var result = await SendAsync<T>(HttpMethod.Post, url, body, silent, allowAnonymous);
        if (throwOnFailure && !result.IsSuccess)
            throw new HttpRequestException(result.ErrorMessage);
        return result;
    }

    public Task<ApiResult<bool>> PostAsync(string url, object? body = null)
        => SendVoidAsync(HttpMethod.Post, url, body);

    public Task<ApiResult<T>> PostFormAsync<T>(string url, MultipartFormDataContent form, CancellationToken cancellationToken = default)
        => SendFormAsync<T>(url, form, cancellationToken);

    public Task<ApiResult<T>> PutAsync<T>(string url, object? body = null)
        => SendAsync<T>(HttpMethod.Put, url, body);

    public Task<ApiResult<bool>> PutAsync(string url, object? body = null)
        => SendVoidAsync(HttpMethod.Put, url, body);

    public Task<ApiResult<bool>> DeleteAsync(string url)
        => SendVoidAsync(HttpMethod.Delete, url);

    public Task<ApiResult<T>> DeleteAsync<T>(string url)
        => SendAsync<T>(HttpMethod.Delete, url);

    /// <summary>
    /// Returns the raw body or null. Any non-success status gives the same fixed download-failure
    /// toast, whatever the URL. Only network-level HttpRequestExceptions are caught, meaning no
    /// status code or a DNS failure. Timeouts and other exceptions reach the caller.
    /// </summary>
    public async Task<byte[]?> GetBytesAsync(string url)
    {
        try
        {
            var response = await _http.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                _toast.ShowError("Agent download failed.");
                return null;
            }
            return await response.Content.ReadAsByteArrayAsync();
        }
        catch (HttpRequestException ex) when (ex.HttpRequestError == HttpRequestError.NameResolutionError || !ex.StatusCode.HasValue)
        {
            _toast.ShowNetworkError();
            return null;
        }
    }

    public async Task<byte[]?> PostBytesAsync(string url, object body)
    {
        try
        {
            // Sends the body with the shared JsonOptions; the failure handling matches
            // GetBytesAsync but with a PDF-generation message.
            var response = await _http.PostAsJsonAsync(url, body, JsonOptions);
            if (!response.IsSuccessStatusCode)
            {
                _toast.ShowError("PDF generation failed.");
                return null;
            }
            return await response.Content.ReadAsByteArrayAsync();
        }
        catch (HttpRequestException ex) when (ex.HttpRequestError == HttpRequestError.NameResolutionError || !ex.StatusCode.HasValue)
        {
            _toast.ShowNetworkError();
            return null;
        }
    }

    /// <summary>
    /// Handles the envelope the same way as SendAsync, but always toasts through the real service.
    /// It has no timeout catch, so a TaskCanceledException propagates. The cancellation token
    /// reaches only the POST itself.
    /// </summary>
    private async Task<ApiResult<T>> SendFormAsync<T>(string url, MultipartFormDataContent form, CancellationToken cancellationToken = default)
    {
        try
        {
            var response = await _http.PostAsync(url, form, cancellationToken);
            // A body of JSON null yields a null wrapper; an empty or malformed body throws
            // JsonException, which is caught below.
            var wrapper = await response.Content.ReadFromJsonAsync<ApiResponse<T>>(JsonOptions);
            if (wrapper is null)
            {
                _toast.ShowError("Empty response from server.");
                return ApiResult<T>.Failure(ErrorCode.ValidationError, "Empty response from server.");
            }
            // A wrapper whose error code is None counts as success even if an Error object is
            // present.
            if (wrapper.Error is not null && wrapper.Error.Code != ErrorCode.None)
            {
                if ((int)response.StatusCode >= 500)
                    _toast.ShowError(wrapper.Error.Description);

                return ApiResult<T>.Failure(wrapper.Error.Code, wrapper.Error.Description);
            }
            return ApiResult<T>.Success(wrapper.Data!);
        }
        catch (HttpRequestException ex) when (ex.HttpRequestError == HttpRequestError.NameResolutionError || !ex.StatusCode.HasValue)
        {
            _toast.ShowNetworkError();
            return ApiResult<T>.Failure(ErrorCode.NetworkUnreachable, ex.Message);
        }
        catch (HttpRequestException ex)
        {
            _toast.ShowError(ex.Message);
            return ApiResult<T>.Failure(ErrorCode.ValidationError, ex.Message);
        }
        catch (JsonException)
        {
            _toast.ShowError("Invalid response from server.");
            return ApiResult<T>.Failure(ErrorCode.ValidationError, "Invalid response from server.");
        }
    }

    private async Task<ApiResult<T>> SendAsync<T>(HttpMethod method, string url, object? body = null, bool silent = false,
        bool allowAnonymous = false)
    {
        // A silent call swaps in the no-op toast service, so every branch below runs unchanged and
        // only the visible effect differs.
        var toast = silent ? (IToastService)NullToastService.Instance : _toast;
        try
        {
            var request = new HttpRequestMessage(method, url);
            if (body is not null)
                request.Content = JsonContent.Create(body, options: JsonOptions);
            // Marks the request with the option key that AuthHandler checks; that handler then
            // passes the request straight through.
            if (allowAnonymous)
                request.Options.Set(AuthHandler.AllowAnonymous, true);

            var response = await _http.SendAsync(request);
            // The body is parsed whatever the status, since errors also arrive in the envelope. A
            // 4xx with valid JSON is therefore handled below rather than by an exception.
            var wrapper = await response.Content.ReadFromJsonAsync<ApiResponse<T>>(JsonOptions);

            if (wrapper is null)
            {
                toast.ShowError("Empty response from server.");
                return ApiResult<T>.Failure(ErrorCode.ValidationError, "Empty response from server.");
            }

            if (wrapper.Error is not null && wrapper.Error.Code != ErrorCode.None)
            {
                // Only 5xx errors are toasted here. For example, a 400 with a validation code
                // returns as a Failure with no toast, while a 503 shows its description.
                if ((int)response.StatusCode >= 500)
                    toast.ShowError(wrapper.Error.Description);

                return ApiResult<T>.Failure(wrapper.Error.Code, wrapper.Error.Description);
            }

            // Data can still be null when the envelope has no data; the null-forgiving mark only
            // quiets the compiler.
            return ApiResult<T>.Success(wrapper.Data!);
        }
        catch (HttpRequestException ex) when (ex.HttpRequestError == HttpRequestError.NameResolutionError || !ex.StatusCode.HasValue)
        {
            // Reached when no status code exists or name resolution failed, so the server was
            // never reached. An HttpRequestException that carries a status falls to the next catch
            // and becomes ValidationError.
            toast.ShowNetworkError();
            return ApiResult<T>.Failure(ErrorCode.NetworkUnreachable, ex.Message);
        }
        catch (HttpRequestException ex)
        {
            toast.ShowError(ex.Message);
            return ApiResult<T>.Failure(ErrorCode.ValidationError, ex.Message);
        }
        catch (TaskCanceledException)
        {
            // HttpClient reports its timeout as TaskCanceledException. No token is passed in this
            // method, so the exception is reported as a timeout.
            toast.ShowNetworkError();
            return ApiResult<T>.Failure(ErrorCode.NetworkUnreachable, "Request timed out.");
        }
        catch (JsonException)
        {
            toast.ShowError("Invalid response from server.");
            return ApiResult<T>.Failure(ErrorCode.ValidationError, "Invalid response from server.");
        }
    }

    /// <summary>
    /// Never takes the silent path, so toasts always go to the real service. Data in the envelope
    /// is ignored and only the error part is checked.
    /// </summary>
    private async Task<ApiResult<bool>> SendVoidAsync(HttpMethod method, string url, object? body = null)
    {
        try
        {
            var request = new HttpRequestMessage(method, url);
            if (body is not null)
                request.Content = JsonContent.Create(body, options: JsonOptions);

            var response = await _http.SendAsync(request);

            // A 204 has no body to parse, so success returns before a JSON read that would
            // otherwise throw on the empty content.
            if (response.StatusCode == HttpStatusCode.NoContent)
                return ApiResult<bool>.Success(true);

            var wrapper = await response.Content.ReadFromJsonAsync<ApiResponse>(JsonOptions);

            // Unlike SendAsync, a null wrapper (a JSON null body) counts as success here.
            if (wrapper?.Error is not null && wrapper.Error.Code != ErrorCode.None)
            {
                if ((int)response.StatusCode >= 500)
                    _toast.ShowError(wrapper.Error.Description);

                return ApiResult<bool>.Failure(wrapper.Error.Code, wrapper.Error.Description);
            }

            return ApiResult<bool>.Success(true);
        }
        catch (HttpRequestException ex) when (ex.HttpRequestError == HttpRequestError.NameResolutionError || !ex.StatusCode.HasValue)
        {
            _toast.ShowNetworkError();
            return ApiResult<bool>.Failure(ErrorCode.NetworkUnreachable, ex.Message);
        }
        catch (HttpRequestException ex)
        {
            _toast.ShowError(ex.Message);
            return ApiResult<bool>.Failure(ErrorCode.ValidationError, ex.Message);
        }
        catch (TaskCanceledException)
        {
            _toast.ShowNetworkError();
            return ApiResult<bool>.Failure(ErrorCode.NetworkUnreachable, "Request timed out.");
        }
        catch (JsonException)
        {
            _toast.ShowError("Invalid response from server.");
            return ApiResult<bool>.Failure(ErrorCode.ValidationError, "Invalid response from server.");
        }
    }
}
