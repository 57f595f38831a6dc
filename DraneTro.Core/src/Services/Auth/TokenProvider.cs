using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Mantiene los tokens de autenticación en memoria
/// y coordina la espera del refresh con los API.
/// </summary>
public class TokenProvider : ITokenProvider
{
    private string? _accessToken;
    private string? _refreshToken;
    private DateTime? _tokenExpiry;

    /// <summary>
    /// True mientras el refresh está "en vuelo" hacia el backend.
    /// </summary>
    public bool IsRefreshInProgress { get; private set; }

    /// <summary>
    /// Continuations run asynchronously, so completing the task does not run waiters inline on the
    /// thread that sets the token.
    /// </summary>
    private TaskCompletionSource _refreshDone =
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    public void SetAccessToken(string token)
    {
        _accessToken = token;
        IsRefreshInProgress = false;
        // The new task is swapped in before the old one completes, so a waiter that wakes up
        // already sees a fresh task for the next refresh.
        var prev = _refreshDone;
        _refreshDone = new(TaskCreationOptions.RunContinuationsAsynchronously);
        prev.TrySetResult();
    }

    public string? GetAccessToken() => _accessToken;

    public void SetRefreshToken(string token) => _refreshToken = token;

    public string? GetRefreshToken() => _refreshToken;

    public void SetTokenExpiry(DateTime exp) => _tokenExpiry = exp;

    public DateTime? GetTokenExpiry() => _tokenExpiry;

    public void ClearTokens()
    {
        _accessToken = null;
        _refreshToken = null;
        _tokenExpiry = null;
        IsRefreshInProgress = false;
        // Clearing the tokens also releases any waiters, the same way a new token does.
        var prev = _refreshDone;
        _refreshDone = new(TaskCreationOptions.RunContinuationsAsynchronously);
        prev.TrySetResult();
    }

    /// <summary>
    /// Espera a que otro hilo resuelva el refresh del token.
    /// No lanza timeout — si `SetAccessToken` no llega en 10 segundos, retornamos
    /// sin error y el caller decide (normalmente redirige a login).
    /// </summary>
    public async Task AwaitTokenRefreshAsync(string expiredToken, CancellationToken ct = default)
    {
        // Returns at once if the token has already changed, because the refresh is done.
        if (_accessToken != expiredToken)
            return;

        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // This is a ten-second cap. When it runs out, or the caller cancels, the method simply
        // returns.
        timeout.CancelAfter(TimeSpan.FromSeconds(10));

        try
        {
            await _refreshDone.Task.WaitAsync(timeout.Token);
        }
        catch (OperationCanceledException)
        {
            // Timeout — el caller decide qué hacer
            return;
        }
    }

    public event Action? Unauthorized;

    public void TriggerUnauthorized()
    {
        // Marks a refresh as in flight before the handlers run, so code that checks the flag while
        // the event is raised sees it set.
        IsRefreshInProgress = true;
        Unauthorized?.Invoke();
    }
}
