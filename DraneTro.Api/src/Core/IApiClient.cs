namespace DraneTro.Api.Core;

/// <summary>
/// Typed and void calls return ApiResult; byte calls return null on any failure after a toast.
/// </summary>
public interface IApiClient
{
    Task<ApiResult<T>>  GetAsync<T>(string url);
    Task<ApiResult<bool>> GetAsync(string url);
    /// <summary>
    /// silent suppresses toasts only on this overload; no other method takes it.
    /// throwOnFailure turns a failed result into an HttpRequestException; allowAnonymous sends
    /// the call without the sign-in token.
    /// </summary>
    Task<ApiResult<T>>  PostAsync<T>(string url, object? body = null, bool silent = false,
        bool throwOnFailure = false, bool allowAnonymous = false);
    Task<ApiResult<bool>> PostAsync(string url, object? body = null);
    Task<ApiResult<T>>  PostFormAsync<T>(string url, MultipartFormDataContent form, CancellationToken cancellationToken = default);
    Task<ApiResult<T>>  PutAsync<T>(string url, object? body = null);
    Task<ApiResult<bool>> PutAsync(string url, object? body = null);
    Task<ApiResult<bool>> DeleteAsync(string url);
    Task<ApiResult<T>>  DeleteAsync<T>(string url);
    Task<byte[]?>       GetBytesAsync(string url);
    Task<byte[]?>       PostBytesAsync(string url, object body);
}
