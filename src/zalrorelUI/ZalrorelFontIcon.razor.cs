/*
 * Renders an i element whose content is the Icon string and whose classes set its size, color and
 * four font-variation settings. Size, Weight, Grad and OpticalSize each become a class suffix
 * through ClassConverter.ConvertZalrorelSizesToCSSExt, and Filled picks the fill suffix.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelFontIcon : RadzenComponent
    {
        [Parameter]
        public ZalrorelSizes Size { get; set; } = ZalrorelSizes.Medium;
        [Parameter]
        public string Icon { get; set; } = string.Empty;
        [Parameter]
        public bool Filled { get; set; } = false;
        public ZalrorelColorStyles ColorStyle { get; set; } = ZalrorelColorStyles.AccentPrimary;
        [Parameter]
        public ZalrorelSizes Weight { get; set; } = ZalrorelSizes.Medium;
        [Parameter]
        public ZalrorelSizes Grad { get; set; } = ZalrorelSizes.Medium;
        [Parameter]
        public ZalrorelSizes OpticalSize { get; set; } = ZalrorelSizes.Medium;

        protected override string GetComponentCssClass()
        {
            List<string> classes = new List<string>();
            classes.Add("zalrorel-fonticon");
            classes.Add("zalrorel-font-icon-" + ClassConverter.ConvertZalrorelSizesToCSSExt(Size));
            // Keeps the enum name's casing, for example "zalrorel-Color-AccentPrimary".
            classes.Add("zalrorel-Color-" + ColorStyle.ToString());
            // Filled chooses between fill and outline, so the default false gives
            // zalrorel-font-variation-fill-outline.
            classes.Add("zalrorel-font-variation-fill-" + getFilled());
            classes.Add("zalrorel-font-variation-wght-" + ClassConverter.ConvertZalrorelSizesToCSSExt(Weight));
            classes.Add("zalrorel-font-variation-grad-" + ClassConverter.ConvertZalrorelSizesToCSSExt(Grad));
            classes.Add("zalrorel-font-variation-opsz-" + ClassConverter.ConvertZalrorelSizesToCSSExt(OpticalSize));
            // The list always holds eight classes in a fixed order and ends with the plain
            // zalrorel-font-variation class.
            classes.Add("zalrorel-font-variation");
            return string.Join(" ", classes);
        }
        
        private string getFilled() => Filled ? "fill" : "outline";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "i");
            // Style comes before Attributes, so a caller's style attribute replaces it, while
            // class and id, written after, take precedence.
            builder.AddAttribute(1, "style", Style);
            builder.AddMultipleAttributes(2, Attributes);
            builder.AddAttribute(3, "class", GetCssClass());
            builder.AddAttribute(4, "id", GetId());
            builder.AddElementReferenceCapture(5, element => Element = element);
            // Icon is inserted as raw markup rather than encoded text, so it may contain entities
            // or tags; an empty Icon renders an empty i element.
            builder.AddContent(6, (MarkupString)Icon);
            builder.CloseElement();
        }
    }
}
