/*
 * Renders an outer div containing a header wrapper div and a body wrapper div, and places the
 * Header and Body fragments in them with fixed CSS classes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Radzen;
using Radzen.Blazor;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Metrics;
using System.Net.NetworkInformation;

namespace zalrorel.product.ui.shared.zalrorelUI.Layout
{
    /// <summary>
    /// Two-part layout: a header wrapper and a body wrapper whose sizing is left to the
    /// zalrorel-LayoutShrinkGrow CSS classes.
    /// </summary>
    public class ZalrorelLayoutShrinkGrow : RadzenComponent
    {
        [Parameter]
        public RenderFragment Header { get; set; } = null!;

        [Parameter]
        public RenderFragment Body { get; set; } = null!;

        protected override string GetComponentCssClass()
        {
            var classList = new List<string>
            {
                "zalrorel-LayoutShrinkGrow"
            };

            // Always the single class zalrorel-LayoutShrinkGrow; no parameter changes it.
            return string.Join(" ", classList);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (!Visible)
            {
                return;
            }

            __builder.OpenElement(0, "div");
            // Style is added before the splatted Attributes, so a style key in Attributes
            // overrides it, whereas class and id, added afterwards, override any such keys there.
            __builder.AddAttribute(1, "style", Style);
            __builder.AddMultipleAttributes(2, Attributes);
            __builder.AddAttribute(3, "class", GetCssClass());
            // GetId comes from the Radzen base component and fills the id attribute.
            __builder.AddAttribute(4, "id", GetId());

            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "zalrorel-LayoutShrinkGrowHeader");
            __builder.AddContent(7, Header);
            __builder.CloseElement();

            // Whitespace text between the two wrappers, kept from the markup layout.
            __builder.AddMarkupContent(8, "\n\n\t\t");

            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "zalrorel-LayoutShrinkGrowBody");
            __builder.AddContent(11, Body);
            __builder.CloseElement();

            __builder.CloseElement();
        }
    }
}
