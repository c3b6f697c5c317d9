/*
 * Renders a badge as a span whose CSS classes come from its parameters. BuildRenderTree writes
 * nothing when Visible is false. Otherwise it writes the style, any extra attributes, the class
 * from base.GetCssClass, the id and an element reference, then shows ChildContent or, failing
 * that, Text.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Radzen;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelBadge : RadzenComponent
    {
        /// <summary>
        /// One class per setting, from lowercased enum names; the defaults give
        /// "zalrorel-badge-medium", "zalrorel-badge-style-neutral" and "zalrorel-shade-default".
        /// </summary>
        protected override string GetComponentCssClass()
        {
            List<string> classList = new List<string>();
            classList.Add("zalrorel-badge");
            classList.Add($"zalrorel-badge-{BadgeType.ToString().ToLowerInvariant()}");
            classList.Add($"zalrorel-badge-style-{BadgeStyle.ToString().ToLowerInvariant()}");
            classList.Add($"zalrorel-variant-{Variant.ToString().ToLowerInvariant()}");
            classList.Add($"zalrorel-shade-{Shade.ToString().ToLowerInvariant()}");
            // The hover class is added last, and only when Hover is true.
            if (Hover)
            {
                classList.Add($"zalrorel-badge-hover");
            }

            // Classes are joined by single spaces in a fixed order.
            return String.Join(" ", classList);
        }

        [Parameter] public string Text { get; set; } = string.Empty;
        [Parameter] public ZalrorelBadgeType BadgeType { get; set; } = ZalrorelBadgeType.Medium;
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public ZalrorelBadgeStyle BadgeStyle { get; set; } = ZalrorelBadgeStyle.Neutral;
        /// <summary>
        /// With no initializer, Variant holds its enum's zero value.
        /// </summary>
        [Parameter] public Variant Variant { get; set; }
        [Parameter] public ZalrorelShade Shade { get; set; } = ZalrorelShade.Default;
        [Parameter] public bool Hover { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // When hidden, no span is emitted, so Element is not captured on that render.
            if (Visible)
            {
                __builder.OpenElement(0, "span");
                __builder.AddAttribute(1, "style", Style);
                __builder.AddMultipleAttributes(2, Attributes);
                // Class and id are added after the splatted Attributes, so they win over
                // same-named entries there.
                __builder.AddAttribute(3, "class", base.GetCssClass());
                __builder.AddAttribute(4, "id", base.GetId());
                __builder.AddElementReferenceCapture(5, value => Element = value);

                // ChildContent takes priority over Text. Because Text defaults to empty, a badge
                // given neither renders an empty span.
                if (ChildContent != null)
                {
                    // Each branch uses its own sequence number so the renderer can tell the two
                    // contents apart when diffing.
                    __builder.AddContent(6, ChildContent);
                }
                else
                {
                    __builder.AddContent(7, Text);
                }

                __builder.CloseElement();
            }
        }
    }
}
