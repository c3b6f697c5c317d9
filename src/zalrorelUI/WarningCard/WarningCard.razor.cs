/*
 * Puts a warning box inside a zero-padding RadzenCard: an image column and a text column that
 * holds a ZalrorelText title above the message. Title and Message are read again on every render,
 * so new parameter values show up on the next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen.Blazor;

namespace zalrorel.product.ui.shared.zalrorelUI.WarningCard
{
    /// <summary>
    /// A warning alert with a triangle icon, a title shown through ZalrorelText, and a message.
    /// </summary>
    public class WarningCard : ComponentBase
    {
        [Parameter]
        public string Title { get; set; } = string.Empty;
        [Parameter]
        public string Message { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RadzenCard>(0);
            builder.AddAttribute(1, "class", "py-0 px-0");
            // The card's body is given as its ChildContent parameter, and the sequence numbers
            // inside this lambda start again at 0 because it builds a separate render fragment.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "alert alert-warning d-flex alert-container warning-card mb-0");
                content.AddMarkupContent(2, "<div><img src=\"img/warning-triangle.svg\"></div>");
                content.OpenElement(3, "div");
                content.AddAttribute(4, "class", "ml-2");
                // HtmlElement div and a fixed Visible true mean the title always renders, as a
                // div, even when Title is empty.
                content.OpenComponent<ZalrorelText>(5);
                content.AddAttribute(6, "TypographyStyle", ZalrorelTypographyStyles.HeadingsDefaultXXS);
                content.AddAttribute(7, "ColorStyle", ZalrorelColorStyles.SpecialWarningWarningDark);
                content.AddAttribute(8, "Text", Title);
                content.AddAttribute(9, "HtmlElement", ZalrorelTextElementTypes.div);
                content.AddAttribute(10, "Visible", true);
                content.AddAttribute(11, "class", "mb-2");
                content.CloseComponent();
                content.OpenElement(12, "div");
                // Casting Message to MarkupString inserts it as raw HTML rather than encoded text,
                // so callers can pass tags, and an empty Message leaves an empty div.
                content.AddContent(13, (MarkupString)Message);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
