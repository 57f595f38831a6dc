using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Tests.Server;

/// <summary>Signing in through the app's Api client against the server stand-in.</summary>
public class SignInTests
{
    [Fact]
    public async Task Pin_sign_in_by_slug_then_reads_the_current_user()
    {
        await using var device = await SignedInDevice.StartAsync();

        var organization = await device.Api<OrganizationService>().GetBySlugAsync(SignedInDevice.Slug);
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "2", "2222"));
        Assert.True(signIn.IsSuccess);
        // Stores the session's tokens so that the following call is sent authenticated.
        device.Keep(signIn.Data!);
        var me = await device.Api<AuthService>().GetCurrentUserAsync();

        Assert.Equal("demo", organization.Data!.Slug);
        Assert.True(me.IsSuccess);
        Assert.Equal(("2", "Jan", organization.Data.Id), (me.Data!.StaffId, me.Data.FirstName, me.Data.OrganizationId));
    }

    [Fact]
    public async Task A_wrong_pin_is_a_failed_result_with_the_servers_code_and_no_toast()
    {
        await using var device = await SignedInDevice.StartAsync();

        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "2", "0000"));

        Assert.False(signIn.IsSuccess);
        Assert.Equal(ErrorCode.InvalidCredentials, signIn.ErrorCode);
        // A refused PIN must neither show a toast nor start a token refresh.
        Assert.Empty(device.Toasts);
        Assert.Equal(0, device.Refreshes);
    }

    [Fact]
    public async Task An_expired_token_is_refreshed_by_the_auth_handler_and_the_call_retried_once()
    {
        await using var device = await SignedInDevice.StartAsync(tokenLifetime: TimeSpan.FromSeconds(1));
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "1", "1111"));
        device.Keep(signIn.Data!);
        // The device's clock still counts the token as valid, so the server's 401 is what starts the refresh.
        device.Tokens.SetTokenExpiry(DateTime.UtcNow.AddHours(1));
        // Waits past the server's one-second token lifetime, so the server rejects the next call.
        await Task.Delay(TimeSpan.FromSeconds(1.5));

        var me = await device.Api<AuthService>().GetCurrentUserAsync();

        Assert.True(me.IsSuccess);
        Assert.Equal("Anna", me.Data!.FirstName);
        // Exactly one refresh ran, and the stored access token was replaced by a new one.
        Assert.Equal(1, device.Refreshes);
        Assert.NotEqual(signIn.Data!.AccessToken, device.Tokens.GetAccessToken());
    }
}
