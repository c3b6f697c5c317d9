/*
 * Tests the support dialog and the buttons and page that open it, through a mocked BFF and a real
 * Radzen DialogService. The constructor wires the HTTP handler, a captcha site key and auth. It
 * also hooks the dialog events so that each test can read `opened` and `closedWith` after acting.
 * Signed-out runs cover captcha gating through JS interop. Signed-in runs cover fields filled from
 * claims and a submit whose HTTP status decides the notification and whether the dialog closes.
 */
using System.Net;
using System.Security.Claims;
using System.Text.Json;
using Bunit.TestDoubles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using zalrorel.product.ui.shared.zalrorelUI.Captcha;
using zalrorel.product.ui.shared.zalrorelUI.Support.Components;
using SupportPage = zalrorel.product.ui.shared.zalrorelUI.Support.Pages.Support;

namespace zalrorel.product.ui.shared.Tests;

public class SupportTests : LibraryTestContext
{
    /// <summary>
    /// Read by the handler lambda at request time, so a test sets it before submitting; 0 makes the
    /// handler throw HttpRequestException to act as a network failure.
    /// </summary>
    private HttpStatusCode supportStatus = HttpStatusCode.OK;
    private readonly BffHandler bff;
    private readonly BunitAuthorizationContext authorization;
    private string? opened;
    /// <summary>
    /// A non-null sentinel that is not a SupportRequest, so a missing close and a close with null
    /// or another result both count as not closed.
    /// </summary>
    private object? closedWith = "not closed";

    public SupportTests()
    {
        bff = this.AddLibraryServices((_, _) => supportStatus == 0 ? throw new HttpRequestException("Failed to fetch") : new HttpResponseMessage(supportStatus));
        // The captcha test expects this value as the third argument of the googleRecaptcha call.
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["GoogleCaptcha"] = "site-key" }).Build());
        authorization = AddAuthorization();
        var dialogs = Services.GetRequiredService<DialogService>();
        // Title and component type name are joined as "title|TypeName", so one equality checks
        // both.
        dialogs.OnOpen += (title, type, _, _) => opened = $"{title}|{type.Name}";
        dialogs.OnClose += result => closedWith = result;
    }

    private IRenderedComponent<SupportModal> RenderSignedIn()
    {
        // These claims supply the first name, last name and email that the signed-in tests expect
        // in the form.
        authorization.SetAuthorized("Jane Doe").SetClaims(new Claim("given_name", "Jane"), new Claim("family_name", "Doe"), new Claim("email", "jane.doe@example.com"));
        return Render<SupportModal>();
    }

    [Fact]
    public void The_support_page_opens_the_dialog_by_itself()
    {
        Render<SupportPage>();

        Assert.Equal($"Contact support|{nameof(SupportModal)}", opened);
    }

    [Theory]
    [InlineData(SupportButtonType.Button, "button")]
    [InlineData(SupportButtonType.Link, "a")]
    public void The_support_button_opens_the_dialog(SupportButtonType type, string element)
    {
        var cut = Render<SupportButton>(parameters => parameters.Add(p => p.ButtonType, type));

        cut.Find(element + "#supportButton").Click();

        Assert.Equal($"Contact support|{nameof(SupportModal)}", opened);
    }

    [Fact]
    public async Task Not_signed_in_the_captcha_loads_and_gates_submit_until_ticked_and_again_after_expiry()
    {
        var cut = Render<SupportModal>();

        // The captcha is set up by a JS call that runs after rendering, so this polls for up to
        // 150 × 20 ms = 3 s.
        await TestHost.WaitUntilAsync(() => JSInterop.Invocations["googleRecaptcha"].Count > 0);
        Assert.Equal("site-key", JSInterop.Invocations["googleRecaptcha"].Single().Arguments[2]);
        Assert.Equal("scripts/ts/GoogleCaptcha.js", JSInterop.Invocations["loadModule"].Single().Arguments[0]);
        Assert.Equal("https://www.google.com/recaptcha/api.js?render=explicit", JSInterop.Invocations["loadScript"].Single().Arguments[0]);
        Assert.True(cut.Find(".submitButton").HasAttribute("disabled"));

        var captcha = cut.FindComponent<Captcha>();
        // The callbacks run through InvokeAsync so the resulting re-render happens on the
        // renderer's dispatcher.
        await cut.InvokeAsync(() => captcha.Instance.CallbackOnSuccess("token"));
        Assert.False(cut.Find(".submitButton").HasAttribute("disabled"));

        await cut.InvokeAsync(() => captcha.Instance.CallbackOnExpired());
        Assert.True(cut.Find(".submitButton").HasAttribute("disabled"));
    }

    [Theory]
    [InlineData(true, null, true)]
    [InlineData(true, "", true)]
    [InlineData(true, "token", false)]
    [InlineData(false, null, false)]
    public void A_request_is_invalid_only_while_a_required_captcha_has_no_token(bool required, string? captcha, bool invalid)
    {
        Assert.Equal(invalid, new SupportModal.SupportRequest { IsCaptchaRequired = required, Captcha = captcha }.IsInvalid);
    }

    [Fact]
    public void Signed_in_the_name_and_email_come_from_the_claims_without_a_captcha()
    {
        var cut = RenderSignedIn();

        cut.WaitForAssertion(() => Assert.Equal("Jane", cut.Find("input[name=FirstName]").GetAttribute("value")), TimeSpan.FromSeconds(3));
        Assert.Equal("Doe", cut.Find("input[name=LastName]").GetAttribute("value"));
        Assert.Equal("jane.doe@example.com", cut.Find("input[name=Email]").GetAttribute("value"));
        Assert.False(cut.Find(".submitButton").HasAttribute("disabled"));
        Assert.Empty(cut.FindAll("#googleRecaptcha"));
    }

    [Theory]
    [InlineData(HttpStatusCode.OK, NotificationSeverity.Success, true)]
    [InlineData(HttpStatusCode.BadRequest, NotificationSeverity.Error, false)]
    [InlineData((HttpStatusCode)0, NotificationSeverity.Error, false)]
    public void A_submitted_request_reaches_the_bff_and_closes_the_dialog_only_when_accepted(HttpStatusCode status, NotificationSeverity severity, bool closes)
    {
        supportStatus = status;
        // A dialog is opened without awaiting its result, so the modal is submitted while a dialog
        // is open and OnClose records what it closes with.
        _ = Services.GetRequiredService<DialogService>().OpenAsync("Contact support", _ => _ => { });
        var cut = RenderSignedIn();
        cut.WaitForAssertion(() => Assert.Equal("Jane", cut.Find("input[name=FirstName]").GetAttribute("value")), TimeSpan.FromSeconds(3));
        // Set on the model directly; the posted JSON body must carry it unchanged as phoneNumber.
        cut.Instance.Model.PhoneNumber = "(555) 123-4567";
        cut.Find("textarea[name=IssueDescription]").Change("Reports do not load.");

        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Equal(severity, Services.GetRequiredService<NotificationService>().Messages.Single().Severity));
        var body = JsonDocument.Parse(bff.Requests.Single().Body!).RootElement;
        // A signed-in user needs no captcha, so the body sends isCaptchaRequired as false.
        Assert.Equal(("/api/v1/support", "(555) 123-4567", false), (bff.Requests.Single().Request.RequestUri!.AbsolutePath, body.GetProperty("phoneNumber").GetString(), body.GetProperty("isCaptchaRequired").GetBoolean()));
        // With OK the dialog closes with the SupportRequest; with BadRequest or a thrown error,
        // closedWith keeps the sentinel.
        Assert.Equal(closes, closedWith is SupportModal.SupportRequest);
    }

    [Fact]
    public async Task A_closed_login_dialog_no_longer_redirects_when_a_later_dialog_closes()
    {
        var dialogs = Services.GetRequiredService<DialogService>();
        // With RedirectToLogin set, the modal reacts to a dialog closing; disposing it must remove
        // that reaction, so the later Close adds no navigation history.
        Render<SupportModal>(parameters => parameters.Add(p => p.RedirectToLogin, true));
        await DisposeComponentsAsync();
        _ = dialogs.OpenAsync("Contact support", _ => _ => { });

        dialogs.Close();

        Assert.Empty(Services.GetRequiredService<BunitNavigationManager>().History);
    }
}
