/*
 * Builds a card div. GetComponentCssClass turns Size, CardStyle, Variant and Shade into classes,
 * and BuildRenderTree writes them together with Radzen's attributes, style, id, element reference
 * and the child content.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    /// <summary>
    /// A div whose classes come from its size, style, variant and shade. For example, Small with
    /// the Base style gives "zalrorel-card zalrorel-card-sm zalrorel-style-base …".
    /// </summary>
    public class ZalrorelCard : RadzenComponentWithChildren
    {
        protected override string GetComponentCssClass()
        {
            // The five classes always come in this order, and the last three take the enum name in
            // lower case, so Large with Shade.Default gives "zalrorel-card zalrorel-card-lg …
            // zalrorel-shade-default".
            List<string> classes = new List<string>();
            classes.Add("zalrorel-card");
            classes.Add("zalrorel-card-" + getCardSize());
            classes.Add("zalrorel-style-" + CardStyle.ToString().ToLowerInvariant());
            classes.Add("zalrorel-variant-" + Variant.ToString().ToLowerInvariant());
            classes.Add("zalrorel-shade-" + Shade.ToString().ToLowerInvariant());
            return string.Join(" ", classes);
        }
        [Parameter]
        public ZalrorelCardSizes Size { get; set; } = ZalrorelCardSizes.Medium;
        [Parameter]
        public ZalrorelCardStyles CardStyle { get; set; } = ZalrorelCardStyles.Base;
        [Parameter]
        public Variant Variant { get; set; }
        [Parameter]
        public Shade Shade { get; set; } = Shade.Default;

        /// <summary>
        /// Maps each of the six named sizes to a short suffix; any other value, such as an integer
        /// cast to the enum, falls back to "md", the same as Medium.
        /// </summary>
        private string getCardSize()
        {
            switch (Size)
            {
                case ZalrorelCardSizes.XSmall:
                    return "xsm";
                case ZalrorelCardSizes.Small:
                    return "sm";
                case ZalrorelCardSizes.Medium:
                    return "md";
                case ZalrorelCardSizes.Large:
                    return "lg";
                case ZalrorelCardSizes.XLarge:
                    return "xl";
                case ZalrorelCardSizes.XXLarge:
                    return "xxl";
                default:
                    return "md";
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "div");
            // Attributes are written first, so the class, style and id written after them take
            // precedence over caller-supplied attributes of the same names.
            builder.AddMultipleAttributes(1, Attributes);
            builder.AddAttribute(2, "class", GetCssClass());
            builder.AddAttribute(3, "style", Style);
            builder.AddAttribute(4, "id", GetId());
            builder.AddElementReferenceCapture(5, element => Element = element);
            builder.AddContent(6, ChildContent);
            builder.CloseElement();
        }
    }
}
