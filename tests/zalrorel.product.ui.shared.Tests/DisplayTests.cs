/*
 * Checks display pieces of the library: the overflow tooltip, the timeline chart's icon layout and
 * animation, CssBuilder, and the class lists that the card, text and badge components build from
 * their parameters. Components render with the library services and an empty-response HTTP
 * handler, and their JS calls are answered through bUnit's interop setups.
 */
using System.Drawing;
using Microsoft.AspNetCore.Components;
using Radzen;
using zalrorel.product.ui.shared.Charts;
using zalrorel.product.ui.shared.Theme;
using zalrorel.product.ui.shared.zalrorelUI;
using static zalrorel.product.ui.shared.Charts.TimelineChart;

namespace zalrorel.product.ui.shared.Tests;

public class DisplayTests : LibraryTestContext
{
    public DisplayTests() => this.AddLibraryServices((_, _) => new HttpResponseMessage());

    [Theory]
    [InlineData(true, "<div class=\"zalrorel-showtooltipoverflown\" id:ignore><span>whole text</span></div>")]
    [InlineData(false, "<div></div>")]
    public void Tooltip_content_shows_only_over_an_overflown_element(bool overflown, string expected)
    {
        var module = JSInterop.SetupModule("./_content/zalrorel.product.ui.shared/scripts/theme.js?638699587662029190");
        // The setup answers only a call whose second argument is the OverflownClass given below,
        // so the component must pass that class through to the script.
        module.Setup<bool>("isOverflownWidthByReference", invocation => (string?)invocation.Arguments[1] == "clipped").SetResult(overflown);

        var cut = Render<ZalrorelShowTooltipOverflown>(parameters => parameters
            .Add(p => p.ElementRef, new ElementReference("element"))
            .Add(p => p.OverflownClass, "clipped")
            .AddChildContent("<span>whole text</span>"));

        // The overflow check is an asynchronous JS call made after the first render, so the markup
        // is awaited; id:ignore lets the comparison skip the element's id.
        cut.WaitForAssertion(() => cut.MarkupMatches(expected));
    }

    [Fact]
    public void Timeline_stacks_overlapping_icons_below_then_above_and_clamps_the_edges()
    {
        // The expected rectangles fit a 16×16 icon centred at 0.5 × 300 = 150 and 100 / 2 = 50,
        // which gives (142, 42). The second overlapping icon moves one icon down to 58 and the
        // third one icon up to 26. The 10-pixel icons at 0 and 1 land at 0 and 300 − 10 = 290, so
        // neither crosses the 0–300 width.
        var events = new List<EventModel>
        {
            new() { percent = 0.5 },
            new() { percent = 0.5 },
            new() { percent = 0.5 },
            new() { percent = 0, eventWidth = 10, eventHeight = 10 },
            new() { percent = 1, eventWidth = 10, eventHeight = 10 },
        };

        Render<TimelineChart>(parameters => parameters
            .Add(p => p.Width, 300)
            .Add(p => p.Height, 100)
            .Add(p => p.Lines, [new LineModel { percent = 1 }])
            .Add(p => p.Events, events));

        Assert.Equal(new Rectangle(142, 42, 16, 16), events[0].rect);
        Assert.Equal(new Rectangle(142, 58, 16, 16), events[1].rect);
        Assert.Equal(new Rectangle(142, 26, 16, 16), events[2].rect);
        Assert.Equal(0, events[3].rect.X);
        Assert.Equal(290, events[4].rect.X);
    }

    [Fact]
    public async Task The_timeline_demo_animates_its_events_until_it_is_removed()
    {
        var cut = Render<TestTimelineChart>();
        // Events[2] starts at percent 0.5, so any change from 0.5 shows that the animation has
        // moved it.
        var moving = cut.FindComponent<TimelineChart>().Instance.Events[2];

        cut.Find("input[type=checkbox]").Change(true);
        await TestHost.WaitUntilAsync(() => moving.percent != 0.5);
        // After disposal, the percent read here must stay the same through a 300 ms wait, so the
        // animation has to stop when the component is removed.
        await DisposeComponentsAsync();
        var percent = moving.percent;
        await Task.Delay(300);

        Assert.Equal(percent, moving.percent);
    }

    [Fact]
    public void Css_builder_adds_classes_only_when_their_condition_holds()
    {
        var css = new CssBuilder("base")
            .AddClass("plain")
            .AddClass("off", false)
            .AddClass("unknown", (bool?)null)
            .AddClass("no-predicate", (Func<bool>?)null)
            .AddClass(() => "lazy", () => true)
            .AddClassFromAttributes(new Dictionary<string, object> { ["class"] = "from-attributes" })
            .Build();

        // False, a null bool and a null predicate each leave their class out, while the lazy name
        // and the attribute's class are added in call order.
        Assert.Equal("base plain lazy from-attributes", css);
        Assert.Equal(string.Empty, CssBuilder.Empty().Build());
    }

    [Fact]
    public void Components_build_their_classes_from_their_settings()
    {
        var card = Render<ZalrorelCard>(parameters => parameters
            .Add(p => p.Size, ZalrorelCardSizes.XXLarge)
            .Add(p => p.CardStyle, ZalrorelCardStyles.Danger)
            .Add(p => p.Variant, Variant.Outlined));
        var text = Render<ZalrorelText>(parameters => parameters
            .Add(p => p.Text, "Heading")
            .Add(p => p.TypographyStyle, ZalrorelTypographyStyles.HeadingsDefaultXXS)
            .Add(p => p.ColorStyle, ZalrorelColorStyles.SpecialWarningWarningDark)
            .Add(p => p.HtmlElement, ZalrorelTextElementTypes.h1));
        var badge = Render<ZalrorelBadge>(parameters => parameters.Add(p => p.Hover, true));

        Assert.Equal("zalrorel-card zalrorel-card-xxl zalrorel-style-danger zalrorel-variant-outlined zalrorel-shade-default", card.Find("div").ClassName);
        Assert.Equal("zalrorel-HeadingsDefaultXXS zalrorel-Color-SpecialWarningWarningDark", text.Find("h1").ClassName);
        Assert.Equal("zalrorel-badge zalrorel-badge-medium zalrorel-badge-style-neutral zalrorel-variant-filled zalrorel-shade-default zalrorel-badge-hover", badge.Find("span").ClassName);
    }
}
