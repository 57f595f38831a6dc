/*
 * Immutable outcome built only through Success or Failure. A success leaves ErrorCode at its
 * default and ErrorMessage null; a failure leaves Data at its default.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Api.Core;

public class ApiResult<T>
{
    public bool      IsSuccess    { get; private init; }
    public T?        Data         { get; private init; }
    public ErrorCode ErrorCode    { get; private init; }
    public string?   ErrorMessage { get; private init; }

    public static ApiResult<T> Success(T data)
        => new() { IsSuccess = true, Data = data };

    public static ApiResult<T> Failure(ErrorCode code, string message)
        => new() { IsSuccess = false, ErrorCode = code, ErrorMessage = message };
}
