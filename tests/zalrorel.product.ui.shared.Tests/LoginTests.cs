/*
 * Tests LoginEmailPage against bUnit's navigation manager and authorization context. A submitted
 * address becomes a navigation to authentication/login, and its history state holds an
 * InteractiveRequestOptions with loginHint and domainHint. A domain in the query skips the form. A
 * signed-in user is forwarded to the clients page after the stored selections are removed from
 * localStorage.
 */
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using zalrorel.product.ui.shared.zalrorelUI.Login;

namespace zalrorel.product.ui.shared.Tests;

public class LoginTests : LibraryTestContext
{
    private readonly BunitAuthorizationContext authorization;

    public LoginTests()
    {
        this.AddLibraryServices((_, _) => new HttpResponseMessage());
        // Kept so that a test can mark the user as signed in before the page renders.
        authorization = AddAuthorization();
    }

    private BunitNavigationManager Navigation => Services.GetRequiredService<BunitNavigationManager>();

    [Fact]
    public void A_valid_email_signs_in_with_its_login_and_domain_hints()
    {
        var cut = Render<LoginEmailPage>();

        // The surrounding spaces are trimmed before the address is used as the login hint.
        cut.Find("input[name=Email]").Change(" jane.doe@example.com ");
        cut.Find("form").Submit();

        Assert.Equal("http://localhost/authentication/login", Navigation.Uri);
        // History lists the newest entry first, which here is the sign-in navigation carrying the
        // request state.
        var request = Navigation.History.First().StateFromJson<InteractiveRequestOptions>()!;
        Assert.True(request.TryGetAdditionalParameter("loginHint", out string loginHint));
        Assert.True(request.TryGetAdditionalParameter("domainHint", out string domainHint));
        // The domain hint is the part of the address after the @.
        Assert.Equal(("jane.doe@example.com", "example.com"), (loginHint, domainHint));
    }

    [Theory]
    [InlineData("", "Enter your email address.")]
    [InlineData("not-an-email", "Enter a valid email address.")]
    public void An_empty_or_malformed_email_is_refused(string email, string message)
    {
        var cut = Render<LoginEmailPage>();

        cut.Find("input[name=Email]").Change(email);
        cut.Find("form").Submit();

        Assert.Contains(message, cut.FindAll(".rz-message").Select(m => m.TextContent));
        // An empty history shows that the page did not navigate at all.
        Assert.Empty(Navigation.History);
    }

    [Fact]
    public void A_signed_in_user_is_sent_on_to_clients_and_the_stored_selections_are_cleared()
    {
        authorization.SetAuthorized("jane.doe@example.com");

        Navigation.NavigateTo("login?returnUrl=" + Uri.EscapeDataString("patients?id=7&tab=notes"));

        Render<LoginEmailPage>();

        // The original return URL is passed on, escaped again, as the returnUrl of the clients
        // page.
        Assert.Equal("http://localhost/clients?returnUrl=patients%3Fid%3D7%26tab%3Dnotes", Navigation.Uri);
        var removed = JSInterop.Invocations["localStorage.removeItem"].Select(i => i.Arguments[0]);
        // The keys must be removed in exactly this order.
        Assert.Equal(["Zalrorel_Pulse_SelectedClient", "FilterState", "PopulationManagementStorage", "FeatureStateValues", "LastFeatureStateRefreshTime", "Telehealth", "fsvh"], removed);
    }

    /// <summary>
    /// A missing return URL, one that points back into the sign-in route, and the site root all
    /// become an empty ReturnUrl. Any other address is wrapped into an absolute clients URL that
    /// carries it.
    /// </summary>
    [Theory]
    [InlineData(null, "")]
    [InlineData("http://localhost/authentication/login", "")]
    [InlineData("http://localhost/", "")]
    [InlineData("patients?id=7&tab=notes", "http://localhost/clients?returnUrl=patients%3Fid%3D7%26tab%3Dnotes")]
    public void A_domain_goes_straight_to_sign_in_and_the_return_url_never_leads_back_into_it(string? returnUrl, string expected)
    {
        Navigation.NavigateTo("login?domain=contoso.test" + (returnUrl is null ? "" : "&returnUrl=" + Uri.EscapeDataString(returnUrl)));

        Render<LoginEmailPage>();

        var request = Navigation.History.First().StateFromJson<InteractiveRequestOptions>()!;
        Assert.Equal(expected, request.ReturnUrl);
        Assert.True(request.TryGetAdditionalParameter("domainHint", out string domainHint));
        Assert.Equal("contoso.test", domainHint);
    }

    [Fact]
    public void Password_saved_shows_the_alert_with_the_email_prefilled()
    {
        Navigation.NavigateTo("login?passwordSaved=true&emailAddress=jane.doe%40example.com");

        var cut = Render<LoginEmailPage>();

        Assert.Contains("Your password has been saved", cut.Find(".alert-success").TextContent);
        // The %40 in the query is decoded back to @ in the prefilled field.
        Assert.Equal("jane.doe@example.com", cut.Find("input[name=Email]").GetAttribute("value"));
    }
}
