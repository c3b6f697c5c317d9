/*
 * Lays out every routed page: a header with a theme toggle, then the store-driven banner, the page
 * body and the footer. For a signed-in user the header also shows the email claim and a Log out
 * link. After the first render it opens an auth channel through JS interop, and a logout message
 * on that channel navigates to the logout route. Logging out here first sends such a message, then
 * navigates the same way. The channel is kept in a field so that Dispose can release it along with
 * the layout.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.JSInterop;
using Radzen;
using zalrorel.product.ui.shared.Helpers;
using zalrorel.product.ui.shared.Theme;
using zalrorel.product.ui.shared.zalrorelUI;
using zalrorel.product.ui.shared.zalrorelUI.Layout;

namespace zalrorel.product.ui.shared.Example;

/// <summary>
/// Theme toggle, the signed-in user with Log out, the banner from the store, the page and the
/// footer. A logout message from another tab logs this tab out too.
/// </summary>
public class MainLayout : FluxorLayout
{
    [Inject] private IState<ZalrorelUIState> UIState { get; set; } = default!;
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private NavigationManager Navigation { get; set; } = default!;

    private AuthChannelEventIneterop? authChannel;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Setting up only on the first render registers the callback once for the layout's
        // lifetime instead of on every re-render.
        if (firstRender)
        {
            authChannel = new AuthChannelEventIneterop(JS);
            await authChannel.SetupAuthChannelEventCallback(message =>
            {
                if (message.MessageType == AuthChannelMessageType.Logout)
                {
                    Navigation.NavigateToLogout("authentication/logout");
                }
                return Task.CompletedTask;
            });
        }
    }

    private async Task LogOut()
    {
        // Sending before navigating lets other tabs log out as well; the navigation then leaves
        // this page.
        await AuthChannel.SendLogoutMessage(JS);
        Navigation.NavigateToLogout("authentication/logout");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "header");
        builder.AddAttribute(1, "class", "example-header");
        builder.OpenComponent<ThemeToggle>(2);
        builder.CloseComponent();
        builder.OpenComponent<AuthorizeView>(3);
        builder.AddAttribute(4, "Authorized", (RenderFragment<AuthenticationState>)(context => user =>
        {
            user.OpenElement(5, "span");
            user.AddAttribute(6, "class", "user-email");
            // A user with no email claim gives null here, which renders as empty text.
            user.AddContent(7, context.User.FindFirst("email")?.Value);
            user.CloseElement();
            user.OpenElement(8, "a");
            // The empty href keeps the anchor styled as a link; its default navigation is
            // suppressed below, so only LogOut runs on click.
            user.AddAttribute(9, "href", "");
            user.AddAttribute(10, "class", "log-out");
            user.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LogOut));
            user.AddEventPreventDefaultAttribute(12, "onclick", true);
            user.AddContent(13, "Log out");
            user.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenComponent<Banner>(14);
        builder.AddAttribute(15, "Title", "Example banner");
        builder.AddAttribute(16, "Description", "Closing it dispatches BannerStateAction.");
        builder.AddAttribute(17, "AlertStyle", AlertStyle.Info);
        // Null, the initial value, shows the banner. Once the banner's MenuState holds false, it
        // stays hidden.
        builder.AddAttribute(18, "AlertVisible", UIState.Value.Banner.IsVisible ?? true);
        builder.CloseComponent();
        builder.OpenElement(19, "main");
        builder.AddContent(20, Body);
        builder.CloseElement();
        builder.OpenComponent<Footer>(21);
        builder.AddAttribute(22, "Terms", "Example terms of use");
        builder.CloseComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // Null when the layout is disposed before its first render completed, so there is nothing
        // to release.
        authChannel?.Dispose();
        base.Dispose(disposing);
    }
}
