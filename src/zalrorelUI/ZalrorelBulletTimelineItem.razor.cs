/*
 * Renders no element of its own, only repeated copies of two fragments: ActiveContent
 * ActiveContentCount times, then InActiveContent InActiveContentCount times.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI
{
    public class ZalrorelBulletTimelineItem : RadzenComponent
    {
        [Parameter]
        public RenderFragment ActiveContent { get; set; }
        [Parameter]
        public RenderFragment InActiveContent { get; set; }
        [Parameter]
        public int ActiveContentCount { get; set; }
        [Parameter]
        public int InActiveContentCount { get; set; }

        protected override string GetComponentCssClass()
        {
            return ClassList.Create("zalrorel-bullet-timeline-item").ToString();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            // For example, counts of 3 and 2 give five fragments, three active and then two
            // inactive; a count of zero or less, or a null fragment, adds nothing of that kind.
            if (ActiveContent != null)
            {
                for (int i = 0; i < ActiveContentCount; i++)
                {
                    builder.AddContent(0, ActiveContent);
                }
            }
            if (InActiveContent != null)
            {
                for (int i = 0; i < InActiveContentCount; i++)
                {
                    builder.AddContent(1, InActiveContent);
                }
            }
        }
    }
}
