/*
 * Mirrors the server's JSON envelope: a data payload or an error with code and description. The
 * non-generic form is used when the payload is ignored.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Api.Core;

public class ApiResponse<T>
{
    public T?                Data  { get; set; }
    public ApiErrorResponse? Error { get; set; }
}

public class ApiResponse
{
    public object?           Data  { get; set; }
    public ApiErrorResponse? Error { get; set; }
}

public class ApiErrorResponse
{
    public ErrorCode Code        { get; set; }
    public string    Description { get; set; } = string.Empty;
}
