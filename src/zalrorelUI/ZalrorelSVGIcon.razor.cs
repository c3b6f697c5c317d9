/*
 * Renders an svg with a single use element that points at a symbol named Icon, in the file at Path
 * through href and in the current page through xlink:href. Its classes combine Icon, Size,
 * IconStyle, Variant and Shade.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelSVGIcon : RadzenComponent
    {
        [Parameter]
        public Variant Variant { get; set; }
        [Parameter]
        public Shade Shade { get; set; } = Shade.Default;
        [Parameter]
        public ZalrorelSizes Size { get; set; } = ZalrorelSizes.Medium;
        [Parameter]
        public ZalrorelStyles IconStyle { get; set; } = ZalrorelStyles.Primary;
        [Parameter]
        public string Path { get; set; } = string.Empty;
        [Parameter]
        public string Icon { get; set; } = string.Empty;

        protected override string GetComponentCssClass()
        {
            List<string> classes = new List<string>();
            classes.Add("zalrorel-svgicon");
            // Icon is lower-cased for the class but used unchanged in both hrefs, so "Home" gives
            // the class zalrorel-svgicon-home but the fragment #Home; Icon must not be null here.
            classes.Add("zalrorel-svgicon-" + Icon.ToLowerInvariant());
            classes.Add("zalrorel-icon-" + ClassConverter.ConvertZalrorelSizesToCSSExt(Size));
            classes.Add("zalrorel-style-" + IconStyle.ToString().ToLowerInvariant());
            classes.Add("zalrorel-variant-" + Variant.ToString().ToLowerInvariant());
            classes.Add("zalrorel-shade-" + Shade.ToString().ToLowerInvariant());
            return string.Join(" ", classes);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "style", Style);
            builder.AddMultipleAttributes(2, Attributes);
            builder.AddAttribute(3, "class", GetCssClass());
            builder.AddAttribute(4, "id", GetId());
            builder.OpenElement(5, "use");
            // Path and Icon are joined without checks, so an empty Path gives "#Icon", the same
            // target as xlink:href.
            builder.AddAttribute(6, "href", Path + "#" + Icon);
            builder.AddAttribute(7, "xlink:href", "#" + Icon);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
