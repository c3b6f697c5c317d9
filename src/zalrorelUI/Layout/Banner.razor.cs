/*
 * Renders a banner: a centered vertical RadzenStack holding one ZalrorelAlert that shows Title, an
 * info icon and Description in the colors of AlertStyle. The banner renders nothing when hidden or
 * when both texts are blank. Closing the alert dispatches a Fluxor action and does not change
 * AlertVisible itself, so whether the alert disappears depends on how that action is handled and
 * on what the parent then passes in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor;
using Fluxor;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Web;

namespace zalrorel.product.ui.shared.zalrorelUI.Layout
{
    public class Banner : RadzenComponent
    {
        [Inject] IDispatcher Dispatcher { get; set; } = default!;

        [Parameter]
        public string Title { get; set; } = string.Empty;

        [Parameter]
        public string Description { get; set; } = string.Empty;

        [Parameter]
        [EditorRequired]
        public AlertStyle AlertStyle { get; set; }

        [Parameter]
        public bool AlertVisible { get; set; } = true;

        protected override string GetComponentCssClass()
        {
            // For AlertStyle Warning this yields "zalrorel-banner zalrorel-Banner-Warning", with
            // the second class built from the enum name as written.
            var classList = new List<string>
            {
                "zalrorel-banner",
                $"zalrorel-Banner-{this.AlertStyle}"
            };
            return string.Join(" ", classList);
        }

        private void CloseAlert()
        {
            // Sends a MenuState built with false through BannerStateAction; nothing in this
            // component reads that state back.
            Dispatcher.Dispatch(new ZalrorelUIModels.Actions.BannerStateAction(new ZalrorelUIModels.MenuState(false)));
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (!Visible)
            {
                return;
            }

            // Null, empty and whitespace-only strings all count as blank, so a banner with only a
            // Description still renders.
            if (string.IsNullOrWhiteSpace(Title) && string.IsNullOrWhiteSpace(Description))
            {
                return;
            }

            __builder.OpenComponent<RadzenStack>(0);
            __builder.AddAttribute(1, "class", GetCssClass());
            __builder.AddAttribute(2, "Orientation", Orientation.Vertical);
            __builder.AddAttribute(3, "JustifyContent", JustifyContent.Center);
            __builder.AddAttribute(4, "AlignItems", AlignItems.Center);
            __builder.AddAttribute(5, "Wrap", FlexWrap.NoWrap);
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<ZalrorelAlert>(7);
                __builder2.AddAttribute(8, "class", "rz-border-radius-0");
                // AlertVisible hides only the inner alert, while the Visible check above
                // suppresses the whole stack.
                __builder2.AddAttribute(9, "Visible", AlertVisible);
                __builder2.AddAttribute(10, "CloseClicked", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                __builder2.AddAttribute(11, "Title", Title);
                __builder2.AddAttribute(12, "Icon", "info_outline");
                __builder2.AddAttribute(13, "Variant", Variant.Filled);
                __builder2.AddAttribute(14, "Shade", Shade.Default);
                __builder2.AddAttribute(15, "AlertStyle", AlertStyle);
                __builder2.AddAttribute(16, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(17, Description);
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
