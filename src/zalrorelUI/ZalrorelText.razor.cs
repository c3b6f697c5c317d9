/*
 * Renders Text inside an h1, span or div chosen by HtmlElement, with two classes built from
 * TypographyStyle and ColorStyle, plus Radzen's style, attributes and id.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelText : RadzenComponent
    {
        /// <summary>
        /// Text defaults to empty and is added as content, so it is HTML-encoded and never read as
        /// markup.
        /// </summary>
        [Parameter, EditorRequired]
        public string Text { get; set; } = "";
        [Parameter, EditorRequired]
        public ZalrorelTypographyStyles TypographyStyle { get; set; }
        [Parameter]
        public ZalrorelTextElementTypes HtmlElement { get; set; } = ZalrorelTextElementTypes.span;
        [Parameter, EditorRequired]
        public ZalrorelColorStyles ColorStyle { get; set; }

        protected override string GetComponentCssClass()
        {
            // Both enum names are used with their casing kept, for example
            // "zalrorel-HeadingsDefaultXXS zalrorel-Color-SpecialWarningWarningDark".
            var classes = new List<string>
            {
                $"zalrorel-{TypographyStyle}",
                $"zalrorel-Color-{ColorStyle}"
            };
            return string.Join(" ", classes);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            string elementName;
            // Only h1 and span are matched explicitly; every other HtmlElement value, div
            // included, falls through to div.
            if (HtmlElement == ZalrorelTextElementTypes.h1)
            {
                elementName = "h1";
            }
            else if (HtmlElement == ZalrorelTextElementTypes.span)
            {
                elementName = "span";
            }
            else
            {
                elementName = "div";
            }

            // Choosing the name first lets one OpenElement call with fixed sequence numbers serve
            // all three tags.
            builder.OpenElement(0, elementName);
            builder.AddAttribute(1, "style", Style);
            // Attributes come after style, so a caller's style attribute replaces Style, while
            // class and id, written after, take precedence over attributes of the same names.
            builder.AddMultipleAttributes(2, Attributes);
            builder.AddAttribute(3, "class", GetCssClass());
            builder.AddAttribute(4, "id", GetId());
            builder.AddContent(5, Text);
            builder.CloseElement();
        }
    }
}
