/*
 * Shows its child content only when a referenced element overflows. During initialization it asks
 * the theme service whether ElementRef overflows for OverflownClass, then either becomes visible
 * or closes the tooltip service's tooltip. While hidden it renders an empty div in place of its
 * own element.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using zalrorel.product.ui.shared.Theme.Services;
using Radzen;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelShowTooltipOverflown : RadzenComponentWithChildren
    {
        [Inject]
        private TooltipService tooltipService { get; set; }
        [Inject]
        private IJSRuntime jsRuntime { get; set; }
        [Inject]
        private IThemeService themeService { get; set; }
        [Parameter, EditorRequired]
        public ElementReference? ElementRef { get; set; }
        [Parameter, EditorRequired]
        public string OverflownClass { get; set; } = string.Empty;

        protected override async Task OnInitializedAsync()
        {
            // Starting hidden means that a render during the await below shows only the
            // placeholder; without ElementRef or a non-blank OverflownClass the check is skipped
            // and the result stays false.
            Visible = false;
            var isOverflown = false;
            if (ElementRef != null && !string.IsNullOrWhiteSpace(OverflownClass))
            {
                // This check runs only once, during initialization, and later parameter changes do
                // not repeat it.
                isOverflown = await themeService.IsOverflownByReferenceAsync(ElementRef, OverflownClass);
            }
            if (!isOverflown)
            {
                // When nothing overflows, it closes whatever tooltip TooltipService has open.
                tooltipService.Close();
            }
            else
            {
                Visible = true;
            }
            await base.OnInitializedAsync();
        }

        protected override string GetComponentCssClass()
        {
            List<string> classes = new List<string>();
            classes.Add("zalrorel-showtooltipoverflown");
            return string.Join(" ", classes);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                // The placeholder uses its own sequence number 7, distinct from the 0 to 6 of the
                // visible branch.
                builder.AddMarkupContent(7, "<div></div>");
                return;
            }

            builder.OpenElement(0, "div");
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
