/*
 * Holds Fluxor records for menu visibility, beta-UI access and two configuration base URLs, plus
 * three effects that fetch those values. Each Load action is handled by an effect that calls the
 * BFF API's GetAsync and dispatches the matching Set action with a fallback value. Each effect's
 * OnException override shows the exception message as a three-second error notification.
 */
using System;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using zalrorel.product.shared.Services;
using Radzen;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels.Actions;
namespace zalrorel.product.ui.shared.zalrorelUI
{
    public static class ZalrorelUIModels
    {
        /// <summary>
        /// IsVisible is nullable, so a menu state can carry true, false or no value.
        /// </summary>
        public record MenuState(bool? IsVisible);
        /// <summary>
        /// Response shape for a single configuration key; the effects read only configSetting.
        /// </summary>
        public record TransitionsUrlConfig
        {
            public string? configSetting { get; set; }
        }
        public record IcsrtUrlConfig
        {
            public string? configSetting { get; set; }
        }
        public static class Actions
        {
            public record MobileMenuStateAction(MenuState State);
            public record WatchListsStateAction(MenuState State);
            public record BannerStateAction(MenuState State);

            /// <summary>
            /// ClientId -1 makes the effect skip the request.
            /// </summary>
            public record LoadBridgeBetaUIAccessAction(int ClientId);
            /// <summary>
            /// Nullable, but the effect always dispatches true or false.
            /// </summary>
            public record SetBridgeBetaUIAccessAction(bool? ShowBridgeBetaUI);
            
            public record LoadTransitionsBaseUrlAction();
            public record SetTransitionsBaseUrlAction(string TransitionsBaseUrl);
            
            public record LoadIcsrtBaseUrlAction();
            public record SetIcsrtBaseUrlAction(string IcsrtBaseUrl);
            
        }
        public record LoadBridgeBetaUIAccessEffect(IBffApiService Api, NotificationService NotificationService, ILogger<LoadBridgeBetaUIAccessAction> Logger) : ApiEffectBase<LoadBridgeBetaUIAccessAction>(Api, Logger)
        {
            protected override async Task HandleAsyncInternal(LoadBridgeBetaUIAccessAction action, IDispatcher dispatcher)
            {
                // Returning here dispatches nothing, so the existing access state stays as it was.
                if (action.ClientId == -1)
                {
                    return;
                }
                // The setting name comes from nameof and the client id goes in the query, so
                // ClientId 42 requests
                // "api/v1/granularconfiguration/ShowBridgeBetaAccessSettings?x-granular-context-client-id=42".
                var Config = await Api.GetAsync<Configuration.ShowBridgeBetaAccessSettings?>($"api/v1/granularconfiguration/{nameof(Configuration.ShowBridgeBetaAccessSettings)}?x-granular-context-client-id={action.ClientId}");
                // A null response or a null flag both become false.
                dispatcher.Dispatch(new SetBridgeBetaUIAccessAction(Config?.ShowBridgeBetaAccess ?? false));
            }

            protected override void OnException(Exception exception, IDispatcher dispatcher)
            {
                // The raw exception message is shown to the user for 3000 ms.
                NotificationService.Notify(NotificationSeverity.Error, exception.Message, duration: 3000);
            }
        }
        public record LoadTransitionsBaseUrlEffect(IBffApiService Api, NotificationService NotificationService, ILogger<LoadTransitionsBaseUrlAction> Logger) : ApiEffectBase<LoadTransitionsBaseUrlAction>(Api, Logger)
        {
            protected override async Task HandleAsyncInternal(LoadTransitionsBaseUrlAction action, IDispatcher dispatcher)
            {
                var Config = await Api.GetAsync<TransitionsUrlConfig?>("api/v1/configuration/EpisodesRuntimeOptions:TransitionsBaseUrl");
                // A null response or setting becomes an empty string, so the Set action never
                // carries null.
                dispatcher.Dispatch(new SetTransitionsBaseUrlAction(Config?.configSetting ?? string.Empty));
            }

            protected override void OnException(Exception exception, IDispatcher dispatcher)
            {
                NotificationService.Notify(NotificationSeverity.Error, exception.Message, duration: 3000);
            }
        }
        public record LoadIcsrtBaseUrlEffect(IBffApiService Api, NotificationService NotificationService, ILogger<LoadIcsrtBaseUrlAction> Logger) : ApiEffectBase<LoadIcsrtBaseUrlAction>(Api, Logger)
        {
            protected override async Task HandleAsyncInternal(LoadIcsrtBaseUrlAction action, IDispatcher dispatcher)
            {
                var Config = await Api.GetAsync<IcsrtUrlConfig?>("api/v1/configuration/EpisodesRuntimeOptions:IcsrtBaseUrl");
                // Same empty-string fallback as the Transitions URL effect.
                dispatcher.Dispatch(new SetIcsrtBaseUrlAction(Config?.configSetting ?? string.Empty));
            }

            protected override void OnException(Exception exception, IDispatcher dispatcher)
            {
                NotificationService.Notify(NotificationSeverity.Error, exception.Message, duration: 3000);
            }
        }
    }
}
