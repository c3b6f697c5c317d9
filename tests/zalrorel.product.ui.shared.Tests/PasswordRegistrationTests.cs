/*
 * Tests UserPasswordRegistration against a canned backend. Token paths ending in valid, expired or
 * registered return fixed validation replies, any other path gets 404, and the registration
 * endpoint answers with saveStatus. A test renders the page for a token, waits for the validation
 * result, then types both passwords and submits. The recorded requests show whether a save was
 * sent and with what body.
 */
using System.Net;
using System.Text.Json;
using Bunit.TestDoubles;
using Microsoft.Extensions.DependencyInjection;
using zalrorel.product.ui.shared.zalrorelUI.Login;

namespace zalrorel.product.ui.shared.Tests;

public class PasswordRegistrationTests : LibraryTestContext
{
    /// <summary>
    /// The handler reads this at request time, so a test may change it before submitting; a value
    /// of 0 makes the save call throw HttpRequestException, as a failed fetch would.
    /// </summary>
    private HttpStatusCode saveStatus = HttpStatusCode.OK;
    private readonly BffHandler bff;

    public PasswordRegistrationTests()
    {
        bff = this.AddLibraryServices((request, _) => request.RequestUri!.AbsolutePath switch
        {
            "/api/v1/users/validatepasswordregtoken/valid" => BffHandler.Json("{\"email\":\"jane.doe@example.com\",\"tokenExpired\":false,\"alreadyRegistered\":false}"),
            "/api/v1/users/validatepasswordregtoken/expired" => BffHandler.Json("{\"email\":\"late@example.com\",\"tokenExpired\":true,\"alreadyRegistered\":false}"),
            "/api/v1/users/validatepasswordregtoken/registered" => BffHandler.Json("{\"email\":\"jane.doe@example.com\",\"tokenExpired\":false,\"alreadyRegistered\":true}"),
            "/api/v1/users/passwordregistration" => saveStatus == 0 ? throw new HttpRequestException("Failed to fetch") : new HttpResponseMessage(saveStatus),
            _ => new HttpResponseMessage(HttpStatusCode.NotFound),
        });
        // Registers bUnit's authorization services without marking any user as signed in.
        AddAuthorization();
    }

    private BunitNavigationManager Navigation => Services.GetRequiredService<BunitNavigationManager>();

    private IRenderedComponent<UserPasswordRegistration> RenderFor(string token)
    {
        var cut = Render<UserPasswordRegistration>(parameters => parameters.Add(p => p.Token, token));
        // Token validation is asynchronous, so the page counts as ready once it shows either a
        // notice or the password fields.
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".DangerNotification, input[type=password]")));
        return cut;
    }

    private static void EnterPasswords(IRenderedComponent<UserPasswordRegistration> cut, string password, string confirmation)
    {
        // The first password field is the new password and the second is its confirmation.
        cut.FindAll("input[type=password]")[0].Input(password);
        cut.FindAll("input[type=password]")[1].Input(confirmation);
        cut.Find("form").Submit();
    }

    [Fact]
    public void An_unknown_token_shows_the_problem_notice()
    {
        var cut = RenderFor("unknown");

        Assert.Contains("There was a problem with your registration email", cut.Find(".DangerNotification").TextContent);
        Assert.Empty(cut.FindAll("input[type=password]"));
    }

    [Fact]
    public void An_expired_token_shows_the_expiry_notice_with_the_fields_disabled()
    {
        var cut = RenderFor("expired");

        Assert.Contains("Your registration email has expired", cut.Find(".DangerNotification").TextContent);
        Assert.All(cut.FindAll("input[type=password]"), input => Assert.True(input.HasAttribute("disabled")));
        Assert.True(cut.Find("button[type=submit]").HasAttribute("disabled"));
    }

    [Fact]
    public void An_already_registered_token_offers_login_with_the_email()
    {
        var cut = RenderFor("registered");

        Assert.Contains("You have already registered", cut.Find(".DangerNotification").TextContent);
        cut.Find("form").Submit();

        Assert.Equal("http://localhost/login?emailAddress=jane.doe%40example.com", Navigation.Uri);
        // With an already registered token, submitting leads to login with the email and sends no
        // registration request.
        Assert.DoesNotContain(bff.Requests, r => r.Request.RequestUri!.AbsolutePath.EndsWith("passwordregistration"));
    }

    /// <summary>
    /// A password that breaks the rule fails on its own field while the confirmation shows nothing.
    /// A valid password that differs puts the mismatch message on both fields.
    /// </summary>
    [Theory]
    [InlineData("short", "short", "The password needs at least 8 characters", "")]
    [InlineData("Abcdef1!", "Abcdef1?", "The two passwords are not the same.", "The two passwords are not the same.")]
    public void Passwords_are_checked_for_the_rule_then_for_equality_and_nothing_is_sent(string password, string confirmation, string passwordError, string confirmationError)
    {
        var cut = RenderFor("valid");

        EnterPasswords(cut, password, confirmation);

        // One entry per field, with an empty string where no error is shown.
        var errors = cut.FindAll(".password-input").Select(field => field.QuerySelector(".password-error")?.TextContent ?? "").ToList();
        // Only the start of the password message is fixed here.
        Assert.StartsWith(passwordError, errors[0]);
        Assert.Equal(confirmationError, errors[1]);
        // The single request is the token validation, so no save was attempted.
        Assert.Single(bff.Requests);
    }

    [Fact]
    public void A_good_pair_is_saved_and_leads_to_login_with_the_saved_alert()
    {
        var cut = RenderFor("valid");
        Assert.Contains("jane.doe@example.com", cut.Markup);

        EnterPasswords(cut, "Abcdef1!", "Abcdef1!");

        // Waits for the save to finish; the login URL carries the saved flag and the escaped
        // email.
        cut.WaitForAssertion(() => Assert.Equal("http://localhost/login?passwordsaved=true&emailAddress=jane.doe%40example.com", Navigation.Uri));
        // The last recorded request is the save, and its JSON body pairs the email from the token
        // check with the token and the new password.
        var body = JsonDocument.Parse(bff.Requests[^1].Body!).RootElement;
        Assert.Equal(("jane.doe@example.com", "valid", "Abcdef1!"), (body.GetProperty("email").GetString(), body.GetProperty("token").GetString(), body.GetProperty("password").GetString()));
    }

    [Theory]
    [InlineData(HttpStatusCode.BadRequest)]
    [InlineData((HttpStatusCode)0)]
    public void A_refused_or_failed_save_marks_both_fields_and_stays(HttpStatusCode status)
    {
        saveStatus = status;
        var cut = RenderFor("valid");

        EnterPasswords(cut, "Abcdef1!", "Abcdef1!");

        // A 400 reply and a thrown request both end with the same message on both fields and no
        // navigation.
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".password-error").Count(e => e.TextContent == "Your password could not be saved. Please try again.")));
        Assert.Empty(Navigation.History);
    }
}
