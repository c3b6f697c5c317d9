/*
 * Tests the UI's Fluxor store: the effects that load the bridge beta flag and two base URLs from
 * the backend, the reducers, and components that read or change the state. Each test registers the
 * library services with its own HTTP handler and initializes the store before dispatching, so that
 * effects and reducers are in place. State resolves the current value anew on each read.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using System.Net;
using zalrorel.product.shared.V1.Enumerations;
using zalrorel.product.ui.pulse.state.Stores.CurrentUser.CurrentUser;
using zalrorel.product.ui.shared.zalrorelUI.Layout;
using zalrorel.product.ui.shared.zalrorelUI;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels.Actions;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels;

namespace zalrorel.product.ui.shared.Tests;

public class StoreTests : LibraryTestContext
{
    private ZalrorelUIState State => Services.GetRequiredService<IState<ZalrorelUIState>>().Value;

    [Fact]
    public async Task Beta_access_with_no_client_asks_nothing_and_keeps_the_state()
    {
        // Every request would get a body that enables the beta UI, so an unchanged state shows
        // that no call was made.
        var bff = this.AddLibraryServices((_, _) => BffHandler.Json("{\"showBridgeBetaAccess\":true}"));
        var store = await this.InitializeStoreAsync();

        Services.GetRequiredService<IDispatcher>().Dispatch(new LoadBridgeBetaUIAccessAction(-1));
        // Nothing observable happens for client -1, so the test can only give any effect a short
        // time to run before it checks.
        await Task.Delay(50);

        Assert.Empty(bff.Requests);
        // The flag stays at its initial null.
        Assert.Null(State.ShowBridgeBetaUI);
    }

    [Fact]
    public async Task Beta_access_with_a_null_settings_body_sets_false()
    {
        var bff = this.AddLibraryServices((_, _) => BffHandler.Json("null"));
        await this.InitializeStoreAsync();

        Services.GetRequiredService<IDispatcher>().Dispatch(new LoadBridgeBetaUIAccessAction(7));

        await TestHost.WaitUntilAsync(() => State.ShowBridgeBetaUI is not null);
        // A JSON null body is read as false rather than leaving the flag unset.
        Assert.False(State.ShowBridgeBetaUI);
        // The client id travels as the x-granular-context-client-id query parameter.
        Assert.Equal("/api/v1/granularconfiguration/ShowBridgeBetaAccessSettings?x-granular-context-client-id=7", bff.Requests.Single().Request.RequestUri!.PathAndQuery);
    }

    [Fact]
    public async Task A_failed_call_shows_an_error_notification_and_keeps_the_last_value()
    {
        var status = HttpStatusCode.OK;
        // The handler reads status on each request, so switching it later makes the next load fail
        // with 404.
        this.AddLibraryServices((_, _) => status == HttpStatusCode.OK ? BffHandler.Json("{\"configSetting\":\"https://t/\"}") : new HttpResponseMessage(status));
        await this.InitializeStoreAsync();
        var notifications = Services.GetRequiredService<NotificationService>();
        var dispatcher = Services.GetRequiredService<IDispatcher>();
        dispatcher.Dispatch(new LoadTransitionsBaseUrlAction());
        await TestHost.WaitUntilAsync(() => State.TransitionsBaseUrl == "https://t/");

        status = HttpStatusCode.NotFound;
        dispatcher.Dispatch(new LoadTransitionsBaseUrlAction());

        await TestHost.WaitUntilAsync(() => notifications.Messages.Count > 0);
        Assert.Equal(NotificationSeverity.Error, notifications.Messages.Single().Severity);
        // The failed load leaves the previously loaded URL in place.
        Assert.Equal("https://t/", State.TransitionsBaseUrl);
    }

    [Fact]
    public void Reducers_set_each_value()
    {
        // Each reducer call below replaces one value, and the record comparison at the end checks
        // all six values together.
        var state = new ZalrorelUIState(new MenuState(null), new MenuState(null), new MenuState(null), null, "", "");

        state = ZalrorelUIReducers.OnMobileMenuState(state, new MobileMenuStateAction(new MenuState(true)));
        state = ZalrorelUIReducers.OnWatchListsState(state, new WatchListsStateAction(new MenuState(false)));
        state = ZalrorelUIReducers.OnBannerState(state, new BannerStateAction(new MenuState(false)));
        state = ZalrorelUIReducers.OnSetBridgeBetaUIAccess(state, new SetBridgeBetaUIAccessAction(true));
        state = ZalrorelUIReducers.OnSetTransitionsBaseUrl(state, new SetTransitionsBaseUrlAction("https://t/"));
        state = ZalrorelUIReducers.OnSetIcsrtBaseUrl(state, new SetIcsrtBaseUrlAction("https://i/"));

        Assert.Equal(new ZalrorelUIState(new MenuState(true), new MenuState(false), new MenuState(false), true, "https://t/", "https://i/"), state);
    }

    [Fact]
    public async Task The_configuration_comes_from_the_bff_into_the_state()
    {
        // Each configuration key has its own path; any other path, such as the beta settings call,
        // gets the beta reply.
        this.AddLibraryServices((request, _) => BffHandler.Json(request.RequestUri!.AbsolutePath switch
        {
            "/api/v1/configuration/EpisodesRuntimeOptions:TransitionsBaseUrl" => "{\"configSetting\":\"https://transitions/\"}",
            "/api/v1/configuration/EpisodesRuntimeOptions:IcsrtBaseUrl" => "{\"configSetting\":\"https://icsrt/\"}",
            _ => "{\"showBridgeBetaAccess\":true}",
        }));
        await this.InitializeStoreAsync();
        var dispatcher = Services.GetRequiredService<IDispatcher>();

        dispatcher.Dispatch(new LoadTransitionsBaseUrlAction());
        dispatcher.Dispatch(new LoadIcsrtBaseUrlAction());
        dispatcher.Dispatch(new LoadBridgeBetaUIAccessAction(3));

        // The test waits until all three values are in the state, whatever order they arrive in.
        await TestHost.WaitUntilAsync(() => State is { TransitionsBaseUrl: "https://transitions/", IcsrtBaseUrl: "https://icsrt/", ShowBridgeBetaUI: true });
    }

    [Fact]
    public async Task Closing_the_banner_hides_it_through_the_store()
    {
        this.AddLibraryServices((_, _) => new HttpResponseMessage());
        await this.InitializeStoreAsync();
        var cut = Render<Banner>(parameters => parameters.Add(p => p.Title, "Notice").Add(p => p.AlertStyle, Radzen.AlertStyle.Info));

        // After this click the store holds the banner state with IsVisible false.
        cut.Find(".zalrorel-alert-close").Click();

        Assert.Equal(new ZalrorelUIModels.MenuState(false), State.Banner);
        // The test feeds the store's value back in as AlertVisible, reading null as visible, and
        // the alert then renders nothing.
        cut.Render(parameters => parameters.Add(p => p.AlertVisible, State.Banner.IsVisible ?? true));
        Assert.Empty(cut.FindAll(".zalrorel-alert"));
    }

    /// <summary>
    /// With Beta as the target, Alpha and Beta users see the content, while Unspecified and General
    /// users do not.
    /// </summary>
    [Theory]
    [InlineData(ReleaseRing.Unspecified, false)]
    [InlineData(ReleaseRing.Alpha, true)]
    [InlineData(ReleaseRing.Beta, true)]
    [InlineData(ReleaseRing.General, false)]
    public async Task Release_ring_content_shows_for_the_target_ring_and_earlier_ones(ReleaseRing ring, bool shown)
    {
        this.AddLibraryServices((_, _) => new HttpResponseMessage());
        await this.InitializeStoreAsync();
        Services.GetRequiredService<IDispatcher>().Dispatch(new SetCurrentUserAction(new CurrentUserInfo(ring)));

        var cut = Render<ShowForReleaseRing>(parameters => parameters
            .Add(p => p.TargetRing, ReleaseRing.Beta)
            .Add(p => p.ChildContent, (RenderFragment)(b => b.AddMarkupContent(0, "<p>beta feature</p>"))));

        Assert.Equal(shown, cut.Markup.Contains("beta feature"));
    }
}
