/*
 * Hosts a TimelineChart with sample line and event data, two number inputs for its size and a
 * checkbox that turns animation on. OnInitializedAsync fills the two lists once, and the same list
 * instances go to the chart on every render, so changes to their items reach the chart when this
 * component re-renders. After the first render, a 100 ms timer loop shifts most event positions
 * while the checkbox is on, and Dispose ends that loop. The chart's event callbacks come back here
 * and open Radzen tooltips anchored on the element the chart captured.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using zalrorel.product.shared;
using Radzen;
using static zalrorel.product.ui.shared.Charts.TimelineChart;

namespace zalrorel.product.ui.shared.Charts;

public class TestTimelineChart : ComponentBase, IDisposable
{
    /// <summary>
    /// Emitted as a valueless attribute on each element below, the form Blazor CSS isolation uses
    /// to tie scoped styles to this component's markup.
    /// </summary>
    private const string CssScope = "b-i4d5fzz104";

    /// <summary>
    /// Bound to the number inputs and passed straight to the chart, which uses them as its viewBox
    /// size and for all of its layout math.
    /// </summary>
    private int Height { get; set; } = 100;
    private int Width { get; set; } = 300;


    [Inject] TooltipService tooltipService { get; set; }

    /// <summary>
    /// These instances are kept for the component's lifetime; the chart stores these references and
    /// writes computed rectangles and element references back into the event items.
    /// </summary>
    private List<LineModel> timelineLines = new List<LineModel>();
    private List<EventModel> timelineEvents = new List<EventModel>();
    readonly Random rng = new Random();

    /// <summary>
    /// Set by the checkbox binder; while it is false the timer keeps ticking, but each tick does
    /// nothing.
    /// </summary>
    private bool _animate;
    /// <summary>
    /// Created by Animate and disposed in Dispose; disposal makes WaitForNextTickAsync return
    /// false, which ends the loop.
    /// </summary>
    private PeriodicTimer? animationTimer;

    public TestTimelineChart() {}

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, CssScope);

        builder.OpenElement(2, "p");
        builder.AddAttribute(3, CssScope);
        builder.AddMarkupContent(4, "<button class=\"btn btn-primary\" " + CssScope + ">Randomize</button>");
        builder.OpenElement(5, "label");
        builder.AddAttribute(6, CssScope);
        builder.OpenElement(7, "input");
        builder.AddAttribute(8, "type", "checkbox");
        builder.AddAttribute(9, "checked", BindConverter.FormatValue(_animate));
        // The binder writes the checkbox state into _animate, and SetUpdatesAttributeName tells
        // the renderer which attribute the browser itself changes, so two-way binding stays in
        // step.
        builder.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => _animate = value, _animate));
        builder.SetUpdatesAttributeName("checked");
        builder.AddAttribute(11, CssScope);
        builder.CloseElement();
        builder.AddContent(12, " Animate");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(13, "p");
        builder.AddAttribute(14, CssScope);
        builder.OpenElement(15, "label");
        builder.AddAttribute(16, CssScope);
        builder.AddMarkupContent(17, "Height value ");
        builder.OpenElement(18, "input");
        builder.AddAttribute(19, "value", BindConverter.FormatValue(Height));
        builder.AddAttribute(20, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => Height = value, Height));
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(21, CssScope);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(22, "label");
        builder.AddAttribute(23, CssScope);
        builder.AddMarkupContent(24, "Width value ");
        builder.OpenElement(25, "input");
        builder.AddAttribute(26, "value", BindConverter.FormatValue(Width));
        builder.AddAttribute(27, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => Width = value, Width));
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(28, CssScope);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, CssScope);
        // Passing List objects as parameters makes Blazor treat them as possibly changed, so each
        // re-render of this component also re-runs the chart's OnParametersSetAsync and recomputes
        // event positions.
        builder.OpenComponent<TimelineChart>(31);
        builder.AddAttribute(32, "Lines", timelineLines);
        builder.AddAttribute(33, "Events", timelineEvents);
        builder.AddAttribute(34, "Width", Width);
        builder.AddAttribute(35, "Height", Height);
        builder.AddAttribute(36, "SVGClass", "test-TimelineChart-SVG");
        builder.AddAttribute(37, "OnEventMouseOver", EventCallback.Factory.Create<EventModel>(this, EventMouseOver));
        builder.AddAttribute(38, "OnEventMouseEnter", EventCallback.Factory.Create<EventModel>(this, EventMouseEnter));
        builder.AddAttribute(39, "OnEventMouseLeave", EventCallback.Factory.Create<EventModel>(this, EventMouseLeave));
        builder.AddAttribute(40, "OnEventClick", EventCallback.Factory.Create<EventModel>(this, EventClick));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        // Both lists are filled before the first render, so the chart's first parameter pass
        // already sees data.
        LoadLineTestData();
        LoadEventTestData();
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// The animation loop starts only once, after the first render. It is not awaited by the
    /// renderer, so it runs until Dispose stops its timer.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if( firstRender)
        {
            return Animate();
        }

        return Task.CompletedTask;
    }

    private async Task Animate()
    {
        // A 100 ms period gives about ten position updates a second.
        animationTimer = new PeriodicTimer(TimeSpan.FromMilliseconds(100));

        while(await animationTimer.WaitForNextTickAsync())
        {
            if(_animate)
            {                
                // NextSingle returns a value in [0, 1), and values at or below 0.65 are negated,
                // so about 65% of ticks shift left. Example: 0.4 becomes -0.4, giving an offset of
                // -0.012; 0.8 stays positive, giving 0.024.
                var sign = rng.NextSingle();
                if( sign <= 0.65)
                {
                    sign *= -1;
                }

                // Percent values are not clamped here; the chart clamps each event's x position
                // into its width when it lays them out.
                UpdateEventTestData(sign * 0.03);
                // Re-renders this component, which re-renders the chart with the changed items, so
                // its layout runs again.
                this.StateHasChanged();
            }
        }
    }

    private void EventMouseOver(EventModel model)
    {
        // elementRef is the overlay circle captured by the chart during its render, so the tooltip
        // is anchored on the hovered event.
        ShowTooltip(model.elementRef, new TooltipOptions() { Position = TooltipPosition.Right, Text = model.toolTip });
    }

    private void EventMouseEnter(EventModel model)
    {
    }

    private void EventMouseLeave(EventModel model)
    {
        // Same anchor, with a prefix showing which interaction fired.
        ShowTooltip(model.elementRef, new TooltipOptions() { Position = TooltipPosition.Right, Text = "mouse leave : " + model.toolTip });
    }

    private void EventClick(EventModel model)
    {
        ShowTooltip(model.elementRef, new TooltipOptions() { Position = TooltipPosition.Right, Text = "click : " + model.toolTip });
    }

    private void LoadLineTestData()
    {
        // Clearing first keeps a repeated load from doubling the list.
        this.timelineLines.Clear();

        // The chart draws each line from the previous line's percent to this one, starting at 0,
        // so these ascending values tile the whole width. The span from 0.495 to 0.505 is a short
        // middle segment: at width 300 it runs from x 148 to x 151 after truncation.
        this.timelineLines.Add(new LineModel() { percent = 0.2, LineClass = "test-TimelineChart-Line1" });
        this.timelineLines.Add(new LineModel() { percent = 0.3, LineClass = "test-TimelineChart-Line2" });
        this.timelineLines.Add(new LineModel() { percent = 0.495, LineClass = "test-TimelineChart-Line3" });
        this.timelineLines.Add(new LineModel() { percent = 0.505, LineClass = "test-TimelineChart-Line1" });
        this.timelineLines.Add(new LineModel() { percent = 0.6, LineClass = "test-TimelineChart-Line2" });
        this.timelineLines.Add(new LineModel() { percent = 1, LineClass = "test-TimelineChart-Line3" });
    }

    private void LoadEventTestData()
    {
        this.timelineEvents.Clear();

        // Events at 0 and 1 sit at the edges and are clamped inside the chart. At width 300, the
        // 10-wide event at 1 starts at 295, then is pulled back to 290 so that it ends at 300.
        // Fields left unset keep the EventModel defaults of 16 by 16 with no margin.
        this.timelineEvents.Add(new EventModel() { percent = 0f, img = "img\\Oval-pj.svg", toolTip = "<b>oval 1<b/>", eventHeight = 12, eventWidth=12, overlayClass = "test-TimelineChart-Overlay1" });
        this.timelineEvents.Add(new EventModel() { percent = 1f, img = "img\\Oval-pj.svg", toolTip = "oval 2", eventHeight = 10, eventWidth = 10 });
        this.timelineEvents.Add(new EventModel() { percent = 0.5, img = "img\\empty-pj.svg", toolTip = "current 1", eventHeight = 10, eventWidth = 10 });
        // marginTop 8 moves this marker 8 units below the centre line before collision stacking.
        this.timelineEvents.Add(new EventModel() { percent = 0.8, img = "img\\arrow-centered.svg", toolTip = "current 1", eventHeight = 12, eventWidth = 12, marginTop = 8 });
        this.timelineEvents.Add(new EventModel() { percent = 0.05, img = "img\\zap-pj.svg", toolTip = "current 1", eventHeight = 16, eventWidth = 16, overlayClass = "test-TimelineChart-Overlay2" });
        this.timelineEvents.Add(new EventModel() { percent = 0.3, img = "img\\zap-pj.svg", toolTip = "zap 1" });

        // The two identical flags at 0.5 overlap exactly, and the zaps from 0.6 to 0.64 overlap
        // partly, which exercises the chart's stacking of colliding events.
        this.timelineEvents.Add(new EventModel() { percent = 0.5, img = "img\\flag-pj.svg", toolTip = "Flag 1" });
        this.timelineEvents.Add(new EventModel() { percent = 0.5, img = "img\\flag-pj.svg", toolTip = "Flag 1" });
        this.timelineEvents.Add(new EventModel() { percent = 0.6, img = "img\\flag-pj.svg", toolTip = "Flag 1" });

        this.timelineEvents.Add(new EventModel() { percent = 0.6, img = "img\\zap-pj.svg", toolTip = "zap 2" });
        this.timelineEvents.Add(new EventModel() { percent = 0.61, img = "img\\zap-pj.svg", toolTip = "zap 21", eventHeight = 10, eventWidth = 10 });
        this.timelineEvents.Add(new EventModel() { percent = 0.62, img = "img\\zap-pj.svg", toolTip = "zap 22" });
        this.timelineEvents.Add(new EventModel() { percent = 0.63, img = "img\\zap-pj.svg", toolTip = "zap 23", eventHeight = 10, eventWidth = 10 });
        this.timelineEvents.Add(new EventModel() { percent = 0.64, img = "img\\zap-pj.svg", toolTip = "zap 24" });
        this.timelineEvents.Add(new EventModel() { percent = 0.8, img = "img\\zap-pj.svg", toolTip = "zap 3" });
        this.timelineEvents.Add(new EventModel() { percent = 0.8, img = "img\\zap-pj.svg", toolTip = "zap 4" });
    }

    private void UpdateEventTestData(double offset)
    {
        foreach(var item in this.timelineEvents)
        {
            // Events showing these images stay fixed, so the edge ovals at 0 and 1 never move
            // while every other event shifts by the same offset.
            if( item.img == "img\\Oval-pj.svg" || item.img == "img\\current-pj.svg")
            {
                continue;
            }

            item.percent += offset;
        }
    }

    private void ShowTooltip(ElementReference elementReference, TooltipOptions options) { tooltipService.Open(elementReference, options.Text, options); }

    /// <summary>
    /// Disposing the timer ends the Animate loop; before the first render the timer is null and
    /// nothing happens.
    /// </summary>
    public void Dispose() => animationTimer?.Dispose();
}
