/*
 * Builds the root component tree in code. Fluxor's StoreInitializer is placed first.
 * CascadingAuthenticationState then wraps the router and Radzen's dialog, notification and tooltip
 * hosts, so all of them can read the user. The router finds pages in this app's assembly and in
 * the assembly of ZalrorelUIModels. It renders a matched page in MainLayout and otherwise shows a
 * fixed message.
 */
using System.Reflection;
using Fluxor.Blazor.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Radzen.Blazor;
using zalrorel.product.ui.shared.zalrorelUI;

namespace zalrorel.product.ui.shared.Example;

/// <summary>
/// The host's root: the store, Radzen's hosts and a router over this app and the library.
/// </summary>
public class App : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Fluxor's store is initialized by this component, so it comes ahead of the layout and
        // pages that read IState.
        builder.OpenComponent<StoreInitializer>(0);
        builder.CloseComponent();
        builder.OpenComponent<CascadingAuthenticationState>(1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(auth =>
        {
            auth.OpenComponent<Router>(3);
            auth.AddAttribute(4, "AppAssembly", typeof(App).Assembly);
            // Library pages are routable only because their assembly is listed here beside the
            // app's own.
            auth.AddAttribute(5, "AdditionalAssemblies", new[] { typeof(ZalrorelUIModels).Assembly });
            auth.AddAttribute(6, "Found", (RenderFragment<RouteData>)(routeData => found =>
            {
                found.OpenComponent<RouteView>(7);
                found.AddAttribute(8, "RouteData", routeData);
                // Pages that name no layout of their own render inside MainLayout, which supplies
                // the header, banner and footer.
                found.AddAttribute(9, "DefaultLayout", typeof(MainLayout));
                found.CloseComponent();
            }));
            auth.AddAttribute(10, "NotFound", (RenderFragment)(notFound => notFound.AddMarkupContent(11, "<p>Nothing is at this address.</p>")));
            auth.CloseComponent();
            // Inside the authentication state, so dialogs such as SupportModal can authorize.
            auth.OpenComponent<RadzenDialog>(12);
            auth.CloseComponent();
            auth.OpenComponent<RadzenNotification>(13);
            auth.CloseComponent();
            auth.OpenComponent<RadzenTooltip>(14);
            auth.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
