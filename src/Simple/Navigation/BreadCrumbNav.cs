/*
 * Renders a Radzen breadcrumb with one item per entry in Nodes, in list order. Each node supplies
 * its item's Path and Text, Class is appended to the container's class, and Style goes on every
 * item rather than on the container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen.Blazor;
using System.Collections.Generic;

namespace zalrorel.product.ui.shared.Simple.Navigation
{
    public class BreadCrumbNav : ComponentBase
    {
        [Parameter] public IList<BreadCrumbNode> Nodes { get; init; } = new List<BreadCrumbNode>();
        [Parameter] public string Class { get; init; } = string.Empty;
        [Parameter] public string Style { get; set; } = string.Empty;
        
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<RadzenBreadCrumb>(0);
            // With the default empty Class this yields "rz-breadcrumb " with a trailing space.
            __builder.AddAttribute(1, "class", "rz-breadcrumb " + Class);
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)(__builder2 => {
                foreach (var x in Nodes)
                {
                    // Sequence numbers 3 to 6 repeat for each node, which the render tree allows
                    // inside a loop; an empty Nodes list renders a breadcrumb with no items.
                    __builder2.OpenComponent<RadzenBreadCrumbItem>(3);
                    __builder2.AddAttribute(4, "Path", x.Path);
                    __builder2.AddAttribute(5, "Text", x.Text);
                    __builder2.AddAttribute(6, "Style", Style);
                    __builder2.CloseComponent();
                }
            }));
            __builder.CloseComponent();
        }
        public record BreadCrumbNode(string Text, string Path);
    }
}
