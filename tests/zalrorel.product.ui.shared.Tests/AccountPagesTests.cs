/*
 * Renders the inactive-account and access-denied pages with the library services and an HTTP
 * handler that answers every request with an empty response. It checks the texts on both pages and
 * the support dialog that the inactive page's button opens.
 */
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using zalrorel.product.ui.shared.zalrorelUI.Login.LoginWorkflowControls;
using zalrorel.product.ui.shared.zalrorelUI.Support.Components;

namespace zalrorel.product.ui.shared.Tests;

public class AccountPagesTests : LibraryTestContext
{
    public AccountPagesTests() => this.AddLibraryServices((_, _) => new HttpResponseMessage());

    [Fact]
    public void Inactive_user_shows_its_texts_and_its_button_opens_the_support_dialog()
    {
        string? opened = null;
        // DialogService raises OnOpen with the dialog title and the component type, and storing
        // them as "title|type" lets one assertion check both.
        Services.GetRequiredService<DialogService>().OnOpen += (title, type, _, _) => opened = $"{title}|{type.Name}";

        var cut = Render<InactiveUser>();
        cut.Find("button").Click();

        Assert.Equal("Your account is not active", cut.Find("div.zalrorel-HeadingsDefaultM").TextContent);
        Assert.Equal(["Your account has been deactivated or has not been activated yet.", "to have your account activated."],
            cut.FindAll("div.zalrorel-BodyMediumDefault").Select(e => e.TextContent));
        Assert.Equal($"Contact support|{nameof(SupportModal)}", opened);
    }

    [Fact]
    public void Access_denied_shows_its_heading()
    {
        Assert.Equal("Access denied", Render<AccessDenied>().Find("h3").TextContent);
    }
}
