/*
 * Lays out a timeline as a vertical RadzenStack holding two full-width horizontal rows: Items
 * spread with space-between and Labels below it with space-around. RenderRow builds both rows, and
 * only the justification and content differ between them. The outer div carries Radzen's style,
 * attributes, class, id and element reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelBulletTimeline : RadzenComponent
    {
        [Parameter]
        public RenderFragment Items { get; set; }
        [Parameter]
        public RenderFragment Labels { get; set; }

        protected override string GetComponentCssClass()
        {
            return ClassList.Create("zalrorel-bullet-timeline").ToString();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Visible comes from RadzenComponent, and when it is false not even the wrapper div is
            // rendered.
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", Style);
            // Attributes sit after style but before class and id, and with duplicate names the
            // later one wins, so a caller's style attribute replaces Style while class and id take
            // precedence over any passed in.
            builder.AddMultipleAttributes(2, Attributes);
            builder.AddAttribute(3, "class", GetCssClass());
            builder.AddAttribute(4, "id", GetId());
            builder.AddElementReferenceCapture(5, element => Element = element);
            builder.OpenComponent<RadzenStack>(6);
            builder.AddAttribute(7, "class", "zalrorel-gap-lg zalrorel-w-100");
            builder.AddAttribute(8, "Orientation", Orientation.Vertical);
            builder.AddAttribute(9, "JustifyContent", JustifyContent.Center);
            builder.AddAttribute(10, "AlignItems", AlignItems.Center);
            builder.AddAttribute(11, "Wrap", FlexWrap.NoWrap);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, RenderRow(JustifyContent.SpaceBetween, Items));
                content.AddContent(1, RenderRow(JustifyContent.SpaceAround, Labels));
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Returns a fragment that renders later, when the stack asks for it; a null rowContent
        /// leaves an empty stack, so a missing Items or Labels still keeps its row and the vertical
        /// spacing.
        /// </summary>
        private static RenderFragment RenderRow(JustifyContent justifyContent, RenderFragment rowContent) => builder =>
        {
            builder.OpenComponent<RadzenStack>(0);
            builder.AddAttribute(1, "class", "zalrorel-gap-xs zalrorel-w-100");
            builder.AddAttribute(2, "Orientation", Orientation.Horizontal);
            builder.AddAttribute(3, "JustifyContent", justifyContent);
            builder.AddAttribute(4, "AlignItems", AlignItems.Normal);
            builder.AddAttribute(5, "Wrap", FlexWrap.NoWrap);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(inner =>
            {
                if (rowContent != null)
                {
                    inner.AddContent(0, rowContent);
                }
            }));
            builder.CloseComponent();
        };
    }
}
