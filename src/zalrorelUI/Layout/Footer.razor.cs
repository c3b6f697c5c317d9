/*
 * Renders the page footer: a div with id footer wrapping a medium base ZalrorelCard whose vertical
 * stack holds two ZalrorelText blocks. The first block receives Disclaimer but is always passed
 * Visible false, so only the Terms text shows. The outer div carries the splatted Attributes and
 * the Radzen class and style, and it captures its element reference for the base component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Web;


namespace zalrorel.product.ui.shared.zalrorelUI.Layout
{
    public class Footer : RadzenComponent
    {
        [Parameter]
        public string Disclaimer { get; set; } = string.Empty;

        [Parameter]
        public string Terms { get; set; } = string.Empty;

        protected override string GetComponentCssClass()
        {
            // Only the single zalrorel-footer class is produced; no parameter adds more.
            var classList = new List<string>();
            classList.Add("zalrorel-footer");
            return string.Join(" ", classList);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (!Visible)
            {
                return;
            }

            __builder.OpenElement(0, "div");
            // Splatted before class and style, so those two explicit values replace any class or
            // style key in Attributes, since the later attribute wins.
            __builder.AddMultipleAttributes(1, Attributes);
            __builder.AddAttribute(2, "class", GetCssClass());
            __builder.AddAttribute(3, "style", Style);
            // The id is fixed rather than taken from GetId, so it stays footer for every instance.
            __builder.AddAttribute(4, "id", "footer");
            // Stores the rendered div in the base class's Element property.
            __builder.AddElementReferenceCapture(5, value => Element = value);

            __builder.OpenComponent<ZalrorelCard>(6);
            __builder.AddAttribute(7, "CardStyle", ZalrorelCardStyles.Base);
            __builder.AddAttribute(8, "Size", ZalrorelCardSizes.Medium);
            __builder.AddAttribute(9, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<RadzenStack>(10);
                __builder2.AddAttribute(11, "Orientation", Orientation.Vertical);
                __builder2.AddAttribute(12, "JustifyContent", JustifyContent.Normal);
                __builder2.AddAttribute(13, "AlignItems", AlignItems.Normal);
                __builder2.AddAttribute(14, "Wrap", FlexWrap.NoWrap);
                __builder2.AddAttribute(15, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<ZalrorelText>(16);
                    __builder3.AddAttribute(17, "TypographyStyle", ZalrorelTypographyStyles.BodyXSmallDefault);
                    __builder3.AddAttribute(18, "ColorStyle", ZalrorelColorStyles.NeutralNeutral700);
                    __builder3.AddAttribute(19, "Text", Disclaimer);
                    __builder3.AddAttribute(20, "HtmlElement", ZalrorelTextElementTypes.div);
                    // The hard-coded false keeps the disclaimer out of view whatever Disclaimer
                    // holds.
                    __builder3.AddAttribute(21, "Visible", false);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(22, "\n                ");
                    __builder3.OpenComponent<ZalrorelText>(23);
                    // The negative bottom margin pulls whatever follows the terms text 10px closer
                    // to it.
                    __builder3.AddAttribute(24, "Style", "margin-bottom: -10px;");
                    __builder3.AddAttribute(25, "TypographyStyle", ZalrorelTypographyStyles.BodySmallDefault);
                    __builder3.AddAttribute(26, "ColorStyle", ZalrorelColorStyles.NeutralNeutral700);
                    __builder3.AddAttribute(27, "Text", Terms);
                    __builder3.AddAttribute(28, "HtmlElement", ZalrorelTextElementTypes.div);
                    __builder3.AddAttribute(29, "Visible", true);
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();

            __builder.CloseElement();
        }
    }
}
