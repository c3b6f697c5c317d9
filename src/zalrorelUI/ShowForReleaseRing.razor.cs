/*
 * Renders its child content only when the current user's release ring, read from the injected
 * Fluxor state, is set and not above TargetRing; otherwise it renders nothing.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using zalrorel.product.shared.V1.Enumerations;
using zalrorel.product.ui.pulse.state.Stores.CurrentUser.CurrentUser;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ShowForReleaseRing : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (Show)
            {
                __builder.AddContent(0, ChildContent);
            }
        }

        [Parameter]
        public ReleaseRing TargetRing { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Inject]
        private IState<CurrentUserState> currentUserState { get; set; }

        /// <summary>
        /// Compares the enums by their underlying values, so a user ring equal to TargetRing passes
        /// and Unspecified never does; CurrentUser must be non-null whenever this is read.
        /// </summary>
        private bool Show =>
        (currentUserState.Value.CurrentUser.ReleaseRing != ReleaseRing.Unspecified) &&
        (currentUserState.Value.CurrentUser.ReleaseRing <= TargetRing);
        protected override void OnParametersSet()
        {
            StateHasChanged();
        }
        
    }
}
