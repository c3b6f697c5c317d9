/*
 * Draws an SVG circle with the classes spinner and path, then a label holding Text, both inside
 * one div.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI.State
{
    public class CircularProgress : ComponentBase
    {
        [Parameter]
        public string Text { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The circle is a constant string inserted as raw markup, so Text is the only part
            // that changes, and because it goes in through AddContent it is HTML-encoded.
            builder.AddMarkupContent(1, "<svg class=\"spinner\" viewBox=\"0 0 50 50\"><circle class=\"path\" cx=\"25\" cy=\"25\" r=\"20\" fill=\"none\" stroke-width=\"5\"></circle></svg>");
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "text-center ml-3");
            builder.AddContent(4, Text);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
