/*
 * Draws a horizontal timeline as an SVG: line segments along the vertical middle and image markers
 * at fractional positions, each covered by a circle that raises mouse callbacks. On each parameter
 * set it copies Width and Height into its layout fields, keeps the line list and computes a
 * rectangle for every event, moving overlapping events above or below those already placed.
 * BuildRenderTree then reads only those computed values. The rectangles and captured circle
 * references are written into the caller's EventModel objects, so the parent can use them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Drawing;

namespace zalrorel.product.ui.shared.Charts;

public class TimelineChart : ComponentBase
{
    private const string CssScope = "b-ll1u2855d4";

    [Parameter]
    public List<LineModel> Lines { get; set; } = new List<LineModel>();

    [Parameter]
    public List<EventModel> Events { get; set; } = new List<EventModel>();

    [Parameter]
    public int Width { get; set; }

    [Parameter]
    public int Height { get; set; }

    /// <summary>
    /// The parameter pass replaces these initial values from Width and Height before the first
    /// render, so a parent that never sets Width gets a zero-width viewBox.
    /// </summary>
    private int GraphHeight = 100;
    private int GraphWidth = 300;
    private int GraphMidHeight = 50;

    /// <summary>
    /// These hold the last non-empty lists received; an empty or null parameter leaves the previous
    /// ones in place.
    /// </summary>
    private List<LineModel> _lines { get; set; } = new List<LineModel>();
    private List<EventModel> _events { get; set; } = new List<EventModel>();

    private int? _selectedPointX;
    private int? _selectedPointY;

    [Parameter]
    public EventCallback<EventModel> OnEventMouseEnter { get; set; }
    [Parameter]
    public EventCallback<EventModel> OnEventMouseLeave { get; set; }
    [Parameter]
    public EventCallback<EventModel> OnEventClick { get; set; }
    [Parameter]
    public EventCallback<EventModel> OnEventMouseOver { get; set; }
    [Parameter]
    public string SVGClass { get; set; } = "TimelineChart-SVG";

    public TimelineChart() { }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(2, "class", SVGClass);
        // SVG coordinates therefore equal the Width and Height parameters, and every position
        // below is in those units.
        builder.AddAttribute(3, "viewBox", "0 0 " + GraphWidth.ToString() + " " + GraphHeight.ToString());
        builder.AddAttribute(4, CssScope);
        builder.OpenElement(5, "g");
        builder.AddAttribute(6, CssScope);

        // Each line runs from the previous line's end to its own percent, starting at 0. A value
        // lower than the one before it draws back over the earlier segment.
        double previousPercent = 0;
        foreach (var line in _lines)
        {
            builder.OpenElement(7, "line");
            builder.AddAttribute(8, "class", line.LineClass);
            // Truncated to int: percent 0.495 at width 300 gives 148.
            builder.AddAttribute(9, "x1", (int)(previousPercent * GraphWidth));
            builder.AddAttribute(10, "x2", (int)(line.percent * GraphWidth));
            builder.AddAttribute(11, "y1", GraphMidHeight);
            builder.AddAttribute(12, "y2", GraphMidHeight);
            builder.AddAttribute(13, CssScope);
            builder.CloseElement();
            previousPercent = line.percent;
        }

        foreach (var item in _events)
        {
            // Integer halves: a 15-wide event gets halfW 7, so the circle centre sits 7 units
            // right of its left edge.
            var halfW = item.eventWidth / 2;
            var halfH = item.eventHeight / 2;
            var circleX = item.rect.Left + halfW;
            var circleY = item.rect.Top + halfH;

            builder.OpenElement(14, "g");
            builder.AddAttribute(15, CssScope);

            builder.OpenElement(16, "image");
            builder.AddAttribute(17, "class", item.imgClass);
            builder.AddAttribute(18, "href", item.img);
            builder.AddAttribute(19, "x", item.rect.Left);
            builder.AddAttribute(20, "y", item.rect.Top);
            builder.AddAttribute(21, "height", item.eventHeight);
            builder.AddAttribute(22, "width", item.eventWidth);
            builder.AddAttribute(23, CssScope);
            builder.CloseElement();

            builder.OpenElement(24, "circle");
            builder.AddAttribute(25, "class", item.overlayClass);
            builder.AddAttribute(26, "cx", circleX);
            builder.AddAttribute(27, "cy", circleY);
            // The radius uses half the height only, so on a non-square event the circle does not
            // match the image width.
            builder.AddAttribute(28, "r", halfH);
            // Each lambda captures this iteration's centre and item, so every callback reports the
            // event drawn here.
            builder.AddAttribute(29, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, _ => EventMouseEnter(circleX, circleY, item)));
            builder.AddAttribute(30, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, _ => EventMouseLeave(circleX, circleY, item)));
            builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => EventClick(circleX, circleY, item)));
            builder.AddAttribute(32, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, _ => EventMouseOver(circleX, circleY, item)));
            builder.AddAttribute(33, CssScope);
            // Stores the rendered circle's reference on the caller's EventModel once rendering
            // completes, so a handler can anchor UI on it.
            builder.AddElementReferenceCapture(34, value => item.elementRef = value);
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
    }

    protected override Task OnParametersSetAsync()
    {
        // Boundaries come first because LoadEvents positions items with GraphWidth and
        // GraphMidHeight.
        ComputeGraphBoundries();
        InitData();
        return base.OnParametersSetAsync();
    }

    private void ComputeGraphBoundries()
    {
        this.GraphHeight = this.Height;
        this.GraphWidth = this.Width;
        // Integer division: a height of 101 puts the centre line at 50.
        this.GraphMidHeight = this.GraphHeight / 2;
    }

    private void InitData()
    {
        LoadLines();
        LoadEvents();
    }

    private void LoadLines()
    {
        if (this.Lines == null || this.Lines.Count == 0)
        {
            return;
        }

        // Keeps the caller's list reference rather than a copy, so later changes to its items
        // appear on the next render.
        _lines = this.Lines;
    }

    private void LoadEvents()
    {
        if (this.Events == null || this.Events.Count == 0)
        {
            return;
        }

        var projected = new List<EventModel>();
        var collisionCount = 0;
        Rectangle collisionBoundingBox = Rectangle.Empty;

        foreach (var item in this.Events)
        {
            var w = item.eventWidth;
            var h = item.eventHeight;
            var halfW = w / 2;
            var halfH = h / 2;
            // Centres the marker on its percent: 0.5 at width 300 with width 16 gives 150 - 8 =
            // 142. It is then clamped to start at 0 or later and end at GraphWidth or earlier; a
            // marker wider than the chart ends up with a negative start.
            var xOffset = (int)((item.percent * GraphWidth) - halfW);
            if (xOffset < 0)
            {
                xOffset = 0;
            }

            if (xOffset + w > GraphWidth)
            {
                xOffset -= (xOffset + w) - GraphWidth;
            }

            // Centred vertically on the middle line, then pushed down by marginTop: chart height
            // 100 and event height 16 give 50 - 8 = 42.
            var yOffset = GraphMidHeight - halfH + item.marginTop;

            Point p = new Point(xOffset, yOffset);
            Size s = new Size(w, h);

            Rectangle box = new Rectangle(p, s);
            // Each box already placed in this pass is checked in order, and the box moves as
            // collisions are found. IntersectsWith does not count edges that only touch, so a box
            // placed directly below another no longer collides with it.
            foreach (var prev in projected)
            {
                if (prev.rect.IntersectsWith(box))
                {
                    collisionCount++;
                    if (collisionBoundingBox == Rectangle.Empty)
                    {
                        collisionBoundingBox = prev.rect;
                    }
                    else
                    {
                        collisionBoundingBox = Rectangle.Union(collisionBoundingBox, prev.rect);
                    }

                    // Odd collision counts put the box just below the union of everything it hit,
                    // even counts just above. Example at width 300 and height 100: three identical
                    // 16-high events at 0.5 all start at y 42. The second hits the first and moves
                    // to 58. The third hits the first and moves to 58, then hits the second, and
                    // the union from 42 to 74 sends it above to 26.
                    var sign = collisionCount % 2 == 0 ? -1 : 1;
                    yOffset = sign == 1 ? collisionBoundingBox.Bottom : collisionBoundingBox.Top - box.Height;

                    Point pCollision = new Point(xOffset, yOffset);

                    box = new Rectangle(pCollision, s);
                }
            }

            // Reset so each event's stacking starts fresh.
            collisionBoundingBox = Rectangle.Empty;
            collisionCount = 0;

            // The projected copy carries only what the collision test reads; the box written to
            // the caller's item is what BuildRenderTree draws.
            projected.Add(new EventModel() { percent = item.percent, img = item.img, rect = box, toolTip = item.toolTip });
            item.rect = box;
        }

        _events = this.Events;
    }

    /// <summary>
    /// Records the hovered circle's centre, then forwards the event to the parent; invoking a
    /// callback the parent left unset does nothing.
    /// </summary>
    private async Task EventMouseOver(int x, int y, EventModel model)
    {
        this._selectedPointX = x;
        this._selectedPointY = y;

        await OnEventMouseOver.InvokeAsync(model);
    }

    private async Task EventMouseEnter(int x, int y, EventModel model)
    {
        this._selectedPointX = x;
        this._selectedPointY = y;

        await OnEventMouseEnter.InvokeAsync(model);
    }

    private async Task EventMouseLeave(int x, int y, EventModel model)
    {
        // Unlike the other three handlers, leaving clears the recorded point.
        this._selectedPointX = null;
        this._selectedPointY = null;

        await OnEventMouseLeave.InvokeAsync(model);
    }

    private async Task EventClick(int x, int y, EventModel model)
    {
        this._selectedPointX = x;
        this._selectedPointY = y;

        await OnEventClick.InvokeAsync(model);
    }

    public class LineModel
    {        
        /// <summary>
        /// Fraction of the chart width, from 0 to 1, at which this segment ends.
        /// </summary>
        public double percent { get; set; } = 0f;        
        public string color { get; set; } = string.Empty;
        public string LineClass { get; set; } = "TimelineChart-Line";
    }

    public class EventModel
    {        
        /// <summary>
        /// Set by the render-time capture on this event's circle.
        /// </summary>
        public ElementReference elementRef;        
        /// <summary>
        /// Fraction of the chart width at which the marker is centred before clamping.
        /// </summary>
        public double percent { get; set; } = 0f;        
        public string color { get; set; } = string.Empty;        
        public string img { get; set; } = string.Empty;        
        public string imgClass { get; set; } = "TimelineChart-Img";
        public string overlayClass { get; set; } = "TimelineChart-Overlay";
        /// <summary>
        /// Recomputed by LoadEvents on each parameter set; rendering reads only this for placement.
        /// </summary>
        public Rectangle rect = Rectangle.Empty;        
        public string toolTip = string.Empty;        
        public int eventWidth = 16;
        public int eventHeight = 16;
        /// <summary>
        /// Added to the y position before collision stacking.
        /// </summary>
        public int marginTop = 0;
    }
}
