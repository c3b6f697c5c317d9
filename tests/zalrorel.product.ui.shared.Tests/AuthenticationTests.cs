/*
 * Drives the Authentication page and the cross-tab auth channel. The page runs on SignInStandIn
 * and the framework's remote-authentication services, plus a recording telemetry class that keeps
 * each user-context call in order. A test can therefore sign in directly, render the page for an
 * action, and compare the resulting URL and calls. The channel test plays both tabs through
 * bUnit's JS interop.
 */
using BlazorApplicationInsights;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using SignIn;
using zalrorel.product.ui.shared.Helpers;
using zalrorel.product.ui.shared.zalrorelUI.Login.LoginWorkflowControls;

namespace zalrorel.product.ui.shared.Tests;

public class AuthenticationTests : LibraryTestContext
{
    public AuthenticationTests()
    {
        this.AddLibraryServices((_, _) => new HttpResponseMessage());
        Services.AddSignInStandIn();
        // The field initializer below runs before this constructor body, so telemetry already
        // exists when it is registered here.
        Services.AddSingleton<IApplicationInsights>(telemetry);
    }

    private readonly RecordingTelemetry telemetry = new();

    private class RecordingTelemetry : IApplicationInsights
    {
        public List<string> Calls { get; } = [];

        public Task SetAuthenticatedUserContext(string authenticatedUserId)
        {
            Calls.Add("set " + authenticatedUserId);
            return Task.CompletedTask;
        }

        public Task ClearAuthenticatedUserContext()
        {
            Calls.Add("clear");
            return Task.CompletedTask;
        }
    }

    private BunitNavigationManager Navigation => Services.GetRequiredService<BunitNavigationManager>();

    [Theory]
    [InlineData("login-failed")]
    [InlineData("logout-failed")]
    [InlineData("logged-out")]
    public void A_failed_sign_in_or_sign_out_and_a_finished_sign_out_lead_to_login(string action)
    {
        Render<Authentication>(parameters => parameters.Add(p => p.Action, action));

        // The URL is checked right after rendering, because for these three actions the page
        // navigates to login on its first render.
        Assert.Equal("http://localhost/login", Navigation.Uri);
    }

    [Fact]
    public async Task Sign_out_tells_telemetry_the_user_then_clears_it()
    {
        var signIn = new InteractiveRequestOptions { Interaction = InteractionType.SignIn, ReturnUrl = "" };
        signIn.TryAddAdditionalParameter("loginHint", "jane.doe@example.com");
        await Services.GetRequiredService<SignInStandIn>().SignInAsync(new() { State = new(), InteractiveRequest = signIn });
        // Records a sign-out request in the navigation state, which is where the logout action
        // looks for it.
        Navigation.NavigateToLogout("authentication/logout");

        var cut = Render<Authentication>(parameters => parameters.Add(p => p.Action, "logout"));

        cut.WaitForAssertion(() => Assert.Equal("http://localhost/authentication/logged-out", Navigation.Uri));
        // The page reports the signed-in email to telemetry before clearing it, so the order of
        // the two calls is part of the expectation.
        Assert.Equal(["set jane.doe@example.com", "clear"], telemetry.Calls);
    }

    [Fact]
    public async Task A_logout_message_goes_to_the_other_tabs_and_one_from_them_reaches_the_callback()
    {
        using var interop = new AuthChannelEventIneterop(JSInterop.JSRuntime);
        AuthChannelMessage? received = null;
        await interop.SetupAuthChannelEventCallback(message => { received = message; return Task.CompletedTask; });
        await AuthChannel.SendLogoutMessage(JSInterop.JSRuntime);

        // The message posted to the other tabs is fed back through the .NET helper that
        // createAuthChannel received, the same way another tab's message would arrive.
        var sent = (AuthChannelMessage)JSInterop.Invocations["postAuthChannelMessage"].Single().Arguments[0]!;
        var helper = (DotNetObjectReference<AuthChannelEventHelper>)JSInterop.Invocations["createAuthChannel"].Single().Arguments[0]!;
        await helper.Value.OnAuthChannelMessageEvent(sent);

        Assert.Equal(AuthChannelMessageType.Logout, sent.MessageType);
        Assert.NotNull(sent.CallerId);
        Assert.Equal(sent, received);
    }
}
