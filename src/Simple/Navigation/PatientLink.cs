/*
 * Renders a plain anchor whose href is Url, whose target is Target and whose text is Title; Target
 * defaults to "_self", which opens the link in the current browsing context.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace zalrorel.product.ui.shared.Simple.Navigation
{
    public class PatientLink : ComponentBase
    {
        [Parameter] public string Url { get; set; } = string.Empty; 
        [Parameter] public string Title { get; set; } = string.Empty; 
        [Parameter] public string Target { get; set; } = "_self"; 

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "a");
            __builder.AddAttribute(1, "href", Url);
            __builder.AddAttribute(2, "target", Target);
            __builder.AddContent(3, Title);
            __builder.CloseElement();
        }
    }
}
