/*
 * Renders a dismissable alert on top of Radzen's component base. The inherited Attributes, Style
 * and id go on an outer div, which holds an icon, a title above the child content, and a close
 * button. The inherited Visible decides whether anything renders at all. The class list is built
 * from the three style enums, each lower-cased, and reaches the div through the base class's
 * GetCssClass.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Radzen;
using Radzen.Blazor;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    /// <summary>
    /// An alert whose classes come from its style, variant and shade, e.g. "zalrorel-alert
    /// zalrorel-alert-info zalrorel-variant-filled zalrorel-shade-default". The close button only
    /// raises CloseClicked; whether the alert stays shown is the parent's call through Visible.
    /// </summary>
    public class ZalrorelAlert : RadzenComponentWithChildren
    {
        [Parameter]
        public string Title { get; set; } = string.Empty;
        [Parameter]
        public string Icon { get; set; } = string.Empty;
        [Parameter]
        public Variant Variant { get; set; } = Variant.Filled;
        [Parameter]
        public Shade Shade { get; set; } = Shade.Default;
        [Parameter]
        public AlertStyle AlertStyle { get; set; } = AlertStyle.Info;
        [Parameter]
        public EventCallback<MouseEventArgs> CloseClicked { get; set; }

        /// <summary>
        /// For example, AlertStyle.Danger, Variant.Outlined and Shade.Lighter give "zalrorel-alert
        /// zalrorel-alert-danger zalrorel-variant-outlined zalrorel-shade-lighter". A multi-word
        /// enum name is lower-cased whole, with no separator added.
        /// </summary>
        protected override string GetComponentCssClass()
        {
            List<string> classes = new List<string>();
            classes.Add("zalrorel-alert");
            classes.Add("zalrorel-alert-" + AlertStyle.ToString().ToLowerInvariant());
            classes.Add("zalrorel-variant-" + Variant.ToString().ToLowerInvariant());
            classes.Add("zalrorel-shade-" + Shade.ToString().ToLowerInvariant());
            return string.Join(" ", classes);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A hidden alert emits no markup at all, so Element is not captured again and keeps
            // whatever it held before.
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "div");
            // The caller's attributes come first, so the class, style, id and role added after
            // them win over same-named ones.
            builder.AddMultipleAttributes(1, Attributes);
            builder.AddAttribute(2, "class", GetCssClass());
            builder.AddAttribute(3, "style", Style);
            builder.AddAttribute(4, "id", GetId());
            builder.AddAttribute(5, "role", "alert");
            builder.AddElementReferenceCapture(6, element => Element = element);
            builder.OpenComponent<RadzenIcon>(7);
            builder.AddAttribute(8, "Icon", Icon);
            builder.CloseComponent();
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "zalrorel-alert-content");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "zalrorel-alert-title");
            builder.AddContent(13, Title);
            builder.CloseElement();
            builder.AddContent(14, ChildContent);
            builder.CloseElement();
            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "type", "button");
            builder.AddAttribute(17, "class", "zalrorel-alert-close");
            builder.AddAttribute(18, "aria-label", "Close");
            // A CloseClicked with no delegate completes without doing anything, so when the parent
            // does not handle it, clicking the button leaves the alert on screen.
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => CloseClicked.InvokeAsync(args)));
            builder.AddMarkupContent(20, "<span aria-hidden=\"true\">&times;</span>");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
