/*
 * GetComponentCssClass picks a horizontal or vertical pair of classes from IsVertical and the
 * style name, and BuildRenderTree writes them on a div with no content.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    /// <summary>
    /// An empty div styled only by its classes. IsVertical changes the class prefix, and
    /// HorizontalRuleStyle is appended unchanged, for example "zalrorel-Divider-Primary".
    /// </summary>
    public class ZalrorelDivider : RadzenComponent
    {
        [Parameter, EditorRequired]
        public ButtonStyle HorizontalRuleStyle { get; set; }
        [Parameter]
        public bool IsVertical { get; set; }

        protected override string GetComponentCssClass()
        {
            List<string> classes = new List<string>();
            // With IsVertical true and HorizontalRuleStyle Primary this gives "zalrorel-VDivider
            // zalrorel-VDivider-Primary"; the style name keeps its casing, unlike ZalrorelCard's
            // lower-cased parts.
            if(IsVertical)
            {
                classes.Add("zalrorel-VDivider");
                classes.Add("zalrorel-VDivider-" + HorizontalRuleStyle.ToString());
            }
            else
            {
                classes.Add("zalrorel-Divider");
                classes.Add("zalrorel-Divider-" + HorizontalRuleStyle.ToString());
            }
            return string.Join(" ", classes);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "div");
            // Style is written before Attributes, so a caller's style attribute replaces it, while
            // the class and id written after take precedence.
            builder.AddAttribute(1, "style", Style);
            builder.AddMultipleAttributes(2, Attributes);
            builder.AddAttribute(3, "class", GetCssClass());
            builder.AddAttribute(4, "id", GetId());
            builder.CloseElement();
        }
    }
}
