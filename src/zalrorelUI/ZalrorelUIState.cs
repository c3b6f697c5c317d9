/*
 * Holds the shared UI's Fluxor feature state. Each reducer answers one action by copying the state
 * with a single property replaced, leaving the rest unchanged. Fluxor builds the initial value
 * through the private parameterless constructor, which is why it exists though nothing in the
 * shown code calls it.
 */
using Fluxor;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels.Actions;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    /// <summary>
    /// What the ZalrorelUIModels actions set. The menus start undecided, the beta flag unknown and
    /// the base URLs empty until their effects load them.
    /// </summary>
    [FeatureState]
    public record ZalrorelUIState(MenuState MobileMenu, MenuState WatchLists, MenuState Banner, bool? ShowBridgeBetaUI, string TransitionsBaseUrl, string IcsrtBaseUrl)
    {
        /// <summary>
        /// MenuState(null) is the undecided value; MainLayout reads a null banner visibility as
        /// shown.
        /// </summary>
        private ZalrorelUIState() : this(new MenuState(null), new MenuState(null), new MenuState(null), null, string.Empty, string.Empty) { }
    }

    public static class ZalrorelUIReducers
    {
        [ReducerMethod]
        public static ZalrorelUIState OnMobileMenuState(ZalrorelUIState state, MobileMenuStateAction action) => state with { MobileMenu = action.State };

        [ReducerMethod]
        public static ZalrorelUIState OnWatchListsState(ZalrorelUIState state, WatchListsStateAction action) => state with { WatchLists = action.State };

        [ReducerMethod]
        public static ZalrorelUIState OnBannerState(ZalrorelUIState state, BannerStateAction action) => state with { Banner = action.State };

        /// <summary>
        /// Sets whatever the action carries, null included, so a later null action puts the flag
        /// back to unknown.
        /// </summary>
        [ReducerMethod]
        public static ZalrorelUIState OnSetBridgeBetaUIAccess(ZalrorelUIState state, SetBridgeBetaUIAccessAction action) => state with { ShowBridgeBetaUI = action.ShowBridgeBetaUI };

        [ReducerMethod]
        public static ZalrorelUIState OnSetTransitionsBaseUrl(ZalrorelUIState state, SetTransitionsBaseUrlAction action) => state with { TransitionsBaseUrl = action.TransitionsBaseUrl };

        [ReducerMethod]
        public static ZalrorelUIState OnSetIcsrtBaseUrl(ZalrorelUIState state, SetIcsrtBaseUrlAction action) => state with { IcsrtBaseUrl = action.IcsrtBaseUrl };
    }
}
