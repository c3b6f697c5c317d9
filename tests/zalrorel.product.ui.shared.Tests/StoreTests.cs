using System.Net;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using zalrorel.product.ui.shared.zalrorelUI;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels.Actions;

namespace zalrorel.product.ui.shared.Tests;

public class StoreTests : LibraryTestContext
{
    private ZalrorelUIState State => Services.GetRequiredService<IState<ZalrorelUIState>>().Value;

    [Fact]
    public async Task Beta_access_with_no_client_asks_nothing_and_keeps_the_state()
    {
        var bff = this.AddLibraryServices((_, _) => BffHandler.Json("{\"showBridgeBetaAccess\":true}"));
        var store = await this.InitializeStoreAsync();

        Services.GetRequiredService<IDispatcher>().Dispatch(new LoadBridgeBetaUIAccessAction(-1));
        await Task.Delay(50);

        Assert.Empty(bff.Requests);
        Assert.Null(State.ShowBridgeBetaUI);
    }

    [Fact]
    public async Task Beta_access_with_a_null_settings_body_sets_false()
    {
        var bff = this.AddLibraryServices((_, _) => BffHandler.Json("null"));
        await this.InitializeStoreAsync();

        Services.GetRequiredService<IDispatcher>().Dispatch(new LoadBridgeBetaUIAccessAction(7));

        await WaitForStateAsync(() => State.ShowBridgeBetaUI is not null);
        Assert.False(State.ShowBridgeBetaUI);
        Assert.Equal("/api/v1/granularconfiguration/ShowBridgeBetaAccessSettings?x-granular-context-client-id=7", bff.Requests.Single().Request.RequestUri!.PathAndQuery);
    }

    [Fact]
    public async Task A_failed_call_shows_an_error_notification_and_leaves_the_state()
    {
        this.AddLibraryServices((_, _) => new HttpResponseMessage(HttpStatusCode.NotFound));
        await this.InitializeStoreAsync();
        var notifications = Services.GetRequiredService<NotificationService>();

        Services.GetRequiredService<IDispatcher>().Dispatch(new LoadTransitionsBaseUrlAction());

        await WaitForStateAsync(() => notifications.Messages.Count > 0);
        Assert.Equal(NotificationSeverity.Error, notifications.Messages.Single().Severity);
        Assert.Equal(string.Empty, State.TransitionsBaseUrl);
    }

    [Fact]
    public void Reducers_set_each_value()
    {
        var state = new ZalrorelUIState(new MenuState(null), new MenuState(null), new MenuState(null), null, "", "");

        state = ZalrorelUIReducers.OnMobileMenuState(state, new MobileMenuStateAction(new MenuState(true)));
        state = ZalrorelUIReducers.OnWatchListsState(state, new WatchListsStateAction(new MenuState(false)));
        state = ZalrorelUIReducers.OnBannerState(state, new BannerStateAction(new MenuState(false)));
        state = ZalrorelUIReducers.OnSetBridgeBetaUIAccess(state, new SetBridgeBetaUIAccessAction(true));
        state = ZalrorelUIReducers.OnSetTransitionsBaseUrl(state, new SetTransitionsBaseUrlAction("https://t/"));
        state = ZalrorelUIReducers.OnSetIcsrtBaseUrl(state, new SetIcsrtBaseUrlAction("https://i/"));

        Assert.Equal(new ZalrorelUIState(new MenuState(true), new MenuState(false), new MenuState(false), true, "https://t/", "https://i/"), state);
    }

    internal static async Task WaitForStateAsync(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
        {
            await Task.Delay(20);
        }
        Assert.True(condition());
    }
}
