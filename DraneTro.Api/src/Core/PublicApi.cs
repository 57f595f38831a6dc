/*
 * Sends requests without toasts or the ApiClient wrapper, turning every outcome, including thrown
 * exceptions, into an ApiResult with an error code and an empty message. Callers build a message
 * with Request and pass it to SendAsync along with their own HttpClient. SendAsync disposes both
 * the request and the response. An optional whenEmpty factory supplies the success value when a
 * successful response carries no data.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using DraneTro.Contracts.Common;

namespace DraneTro.Api.Core;

public static class PublicApi
{
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        Converters =
        {
            new JsonStringEnumConverter()
        }
    };

    public static async Task<ApiResult<T>> SendAsync<T>(
        HttpClient client,
        HttpRequestMessage request,
        Func<T>? whenEmpty = null)
        where T : class
    {
        // The request is disposed after the call, so a message built by Request is good for one
        // send only.
        using (request)
        {
            try
            {
                using var response = await client.SendAsync(request);

                // This is checked before the content type, so a rate limit reads as
                // TooManyRequests even when the body is HTML.
                if (response.StatusCode == HttpStatusCode.TooManyRequests)
                {
                    return ApiResult<T>.Failure(ErrorCode.TooManyRequests, string.Empty);
                }

                // Gateway and proxy errors often return HTML; checking the media type first avoids
                // a JSON parse error and lets 502/503/504 read as DependencyUnavailable.
                if (response.Content.Headers.ContentType?.MediaType?.Contains("json", StringComparison.OrdinalIgnoreCase) != true)
                {
                    // A non-JSON success counts only when the body is empty and whenEmpty is
                    // given. For example, a 204 with whenEmpty yields whenEmpty(), while a 200
                    // HTML page falls through to ValidationError.
                    if (response.IsSuccessStatusCode && whenEmpty is not null
                        && (await response.Content.ReadAsByteArrayAsync()).Length == 0)
                        return ApiResult<T>.Success(whenEmpty());

                    var statusError = (int)response.StatusCode is 502 or 503 or 504
                        ? ErrorCode.DependencyUnavailable
                        : ErrorCode.ValidationError;
                    return ApiResult<T>.Failure(statusError, string.Empty);
                }

                var wrapper = await response.Content.ReadFromJsonAsync<ApiResponse<T>>(JsonOptions);

                // T is a reference type, so this null check separates a missing data field from a
                // real value.
                if (response.IsSuccessStatusCode && wrapper?.Data is not null)
                    return ApiResult<T>.Success(wrapper.Data);

                // For example, a 200 with {"data":null} and no whenEmpty ends as a ValidationError
                // failure, not a success.
                if (response.IsSuccessStatusCode && whenEmpty is not null)
                    return ApiResult<T>.Success(whenEmpty());

                return ApiResult<T>.Failure(
                    wrapper?.Error?.Code ?? ErrorCode.ValidationError,
                    wrapper?.Error?.Description ?? string.Empty);
            }
            catch (HttpRequestException)
            {
                return ApiResult<T>.Failure(ErrorCode.NetworkUnreachable, string.Empty);
            }
            catch (TaskCanceledException)
            {
                return ApiResult<T>.Failure(ErrorCode.NetworkUnreachable, string.Empty);
            }
            catch (Exception)
            {
                // Any other exception, such as malformed JSON, becomes ValidationError.
                return ApiResult<T>.Failure(ErrorCode.ValidationError, string.Empty);
            }
        }
    }

    public static HttpRequestMessage Request(HttpMethod method, string url, object? body = null)
    {
        var request = new HttpRequestMessage(method, url);
        // Serializes with the body's runtime type, so members of a derived type are included.
        if (body is not null)
            request.Content = JsonContent.Create(body, body.GetType(), options: JsonOptions);
        return request;
    }
}
