/*
 * Demonstration page at both / and /clients that places the library's display components with
 * fixed sample values. Each time parameters are set, it dispatches the three configuration loads
 * and the current user built from the ring query value. It then renders whatever the store holds,
 * so the configuration list shows empty text or "unknown" until the effects report back. Two text
 * boxes share one helper. Each box captures its element and, on mouse enter, opens a Radzen
 * tooltip on that element whose content is a ZalrorelShowTooltipOverflown given the same element
 * and the overflow-text class.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Radzen;
using zalrorel.product.shared.V1.Enumerations;
using zalrorel.product.ui.pulse.state.Stores.CurrentUser.CurrentUser;
using zalrorel.product.ui.shared.Charts;
using zalrorel.product.ui.shared.Simple.Navigation;
using zalrorel.product.ui.shared.Theme;
using zalrorel.product.ui.shared.zalrorelUI;
using zalrorel.product.ui.shared.zalrorelUI.Alert;
using zalrorel.product.ui.shared.zalrorelUI.Layout;
using zalrorel.product.ui.shared.zalrorelUI.State;
using zalrorel.product.ui.shared.zalrorelUI.Support.Components;
using zalrorel.product.ui.shared.zalrorelUI.WarningCard;
using static zalrorel.product.ui.shared.zalrorelUI.ZalrorelUIModels.Actions;

namespace zalrorel.product.ui.shared.Example.Pages;

/// <summary>
/// One page that uses each display component once, loads the configuration through the store and
/// sets the current user's release ring from the query.
/// </summary>
[Route("/")]
[Route("/clients")]
public class Index : FluxorComponent
{
    [Inject] private IState<ZalrorelUIState> UIState { get; set; } = default!;
    [Inject] private IDispatcher Dispatcher { get; set; } = default!;
    [Inject] private TooltipService TooltipService { get; set; } = default!;

    [SupplyParameterFromQuery(Name = "clientId")]
    public int? ClientId { get; set; }

    [SupplyParameterFromQuery(Name = "ring")]
    public string? Ring { get; set; }

    private ElementReference clippedText;
    private ElementReference fittingText;

    protected override void OnParametersSet()
    {
        // OnParametersSet runs again whenever the query changes, so all loads are re-dispatched
        // and the beta flag is fetched for the new clientId.
        Dispatcher.Dispatch(new LoadTransitionsBaseUrlAction());
        Dispatcher.Dispatch(new LoadIcsrtBaseUrlAction());
        // Without a clientId query value the request is made for -1.
        Dispatcher.Dispatch(new LoadBridgeBetaUIAccessAction(ClientId ?? -1));
        // An absent or unparsable ring gives Unspecified. For example, ?ring=Beta sets Beta, but
        // ?ring=beta gives Unspecified, because this overload is case-sensitive. A numeric value
        // such as ?ring=2 also parses, to Beta.
        Dispatcher.Dispatch(new SetCurrentUserAction(new CurrentUserInfo(Enum.TryParse<ReleaseRing>(Ring, out var ring) ? ring : ReleaseRing.Unspecified)));
        base.OnParametersSet();
    }

    /// <summary>
    /// The tooltip is anchored to the hovered element, so each box gets its own tooltip; the same
    /// reference is handed to the content component as ElementRef.
    /// </summary>
    private void ShowOverflown(ElementReference element) =>
        TooltipService.Open(element, _ => content =>
        {
            content.OpenComponent<ZalrorelShowTooltipOverflown>(0);
            content.AddAttribute(1, "ElementRef", (ElementReference?)element);
            content.AddAttribute(2, "OverflownClass", "overflow-text");
            content.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(4, "The whole text of the box")));
            content.CloseComponent();
        });

    /// <summary>
    /// Uses seven sequence numbers, seq to seq + 6, so successive calls are spaced by seven: 54 to
    /// 60 for the first box, 61 to 67 for the second, with the next element starting at 68.
    /// </summary>
    private void Box(RenderTreeBuilder builder, int seq, string text, Action<ElementReference> capture, Func<ElementReference> element)
    {
        builder.OpenElement(seq, "div");
        builder.AddAttribute(seq + 1, "class", "overflow-box");
        // The element is read through the getter when the mouse enters rather than passed now. The
        // reference is only captured after this render, so at build time the field still holds its
        // default.
        builder.AddAttribute(seq + 2, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowOverflown(element())));
        // Writes the outer div's reference into the caller's field through the setter delegate.
        builder.AddElementReferenceCapture(seq + 3, capture);
        builder.OpenElement(seq + 4, "div");
        builder.AddAttribute(seq + 5, "class", "overflow-text");
        builder.AddContent(seq + 6, text);
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BreadCrumbNav>(0);
        builder.AddAttribute(1, "Nodes", new List<BreadCrumbNav.BreadCrumbNode> { new("Home", "/"), new("Clients", "clients") });
        builder.CloseComponent();

        builder.OpenComponent<Theme.Themes>(2);
        builder.AddAttribute(3, "DarkMode", (RenderFragment)(b => b.AddMarkupContent(4, "<p class=\"theme-name\">Dark theme</p>")));
        builder.AddAttribute(5, "LightMode", (RenderFragment)(b => b.AddMarkupContent(6, "<p class=\"theme-name\">Light theme</p>")));
        builder.CloseComponent();

        builder.OpenComponent<ZalrorelCard>(7);
        builder.AddAttribute(8, "Size", ZalrorelCardSizes.Small);
        builder.AddAttribute(9, "CardStyle", ZalrorelCardStyles.Primary);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<ZalrorelText>(11);
            card.AddAttribute(12, "Text", "Card heading");
            card.AddAttribute(13, "TypographyStyle", ZalrorelTypographyStyles.HeadingsDefaultS);
            card.AddAttribute(14, "ColorStyle", ZalrorelColorStyles.NeutralNeutral900);
            card.AddAttribute(15, "HtmlElement", ZalrorelTextElementTypes.h1);
            card.CloseComponent();
            card.OpenComponent<ZalrorelBadge>(16);
            card.AddAttribute(17, "Text", "Badge");
            card.AddAttribute(18, "BadgeStyle", ZalrorelBadgeStyle.Success);
            card.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<ZalrorelDivider>(19);
        builder.AddAttribute(20, "HorizontalRuleStyle", ButtonStyle.Primary);
        builder.CloseComponent();
        builder.OpenComponent<ZalrorelFontIcon>(21);
        builder.AddAttribute(22, "Icon", "home");
        builder.CloseComponent();
        builder.OpenComponent<ZalrorelSVGIcon>(23);
        builder.AddAttribute(24, "Path", "img/zalrorel-svg-icons.svg");
        builder.AddAttribute(25, "Icon", "pulse-brand");
        builder.CloseComponent();

        // Two timeline items: the first with 3 active and 1 inactive bullets, the second with 2
        // and 2. Each loop pass reuses sequence numbers 28 to 34, as Blazor allows inside a loop.
        builder.OpenComponent<ZalrorelBulletTimeline>(26);
        builder.AddAttribute(27, "Items", (RenderFragment)(items =>
        {
            foreach (var (active, inactive) in new[] { (3, 1), (2, 2) })
            {
                items.OpenComponent<ZalrorelBulletTimelineItem>(28);
                items.AddAttribute(29, "ActiveContentCount", active);
                items.AddAttribute(30, "InActiveContentCount", inactive);
                items.AddAttribute(31, "ActiveContent", (RenderFragment)(b => b.AddMarkupContent(32, "<span class=\"bullet bullet-active\">●</span>")));
                items.AddAttribute(33, "InActiveContent", (RenderFragment)(b => b.AddMarkupContent(34, "<span class=\"bullet bullet-inactive\">○</span>")));
                items.CloseComponent();
            }
        }));
        builder.AddAttribute(35, "Labels", (RenderFragment)(labels => labels.AddMarkupContent(36, "<span>Start</span><span>End</span>")));
        builder.CloseComponent();

        builder.OpenComponent<ZalrorelLayoutShrinkGrow>(37);
        builder.AddAttribute(38, "Header", (RenderFragment)(b => b.AddContent(39, "Shrink-grow header")));
        builder.AddAttribute(40, "Body", (RenderFragment)(b => b.AddContent(41, "Shrink-grow body")));
        builder.CloseComponent();

        builder.OpenComponent<WarningCard>(42);
        builder.AddAttribute(43, "Title", "Warning card");
        builder.AddAttribute(44, "Message", "A <b>warning</b> message");
        builder.CloseComponent();
        builder.OpenComponent<Alert>(45);
        builder.AddAttribute(46, "Title", "Alert title");
        builder.AddAttribute(47, "Message", "An alert that closes");
        builder.AddAttribute(48, "ShowClose", true);
        builder.CloseComponent();
        builder.OpenComponent<CircularProgress>(49);
        builder.AddAttribute(50, "Text", "Loading");
        builder.CloseComponent();
        builder.OpenComponent<PatientLink>(51);
        builder.AddAttribute(52, "Url", "clients?patient=1");
        builder.AddAttribute(53, "Title", "Patient 1");
        builder.CloseComponent();

        // Two boxes with a long and a short text, each captured into its own field so its tooltip
        // uses the right element.
        Box(builder, 54, "A text much too wide for its small box", value => clippedText = value, () => clippedText);
        Box(builder, 61, "Fits", value => fittingText = value, () => fittingText);

        builder.OpenElement(68, "dl");
        builder.AddAttribute(69, "class", "configuration");
        builder.AddMarkupContent(70, "<dt>Transitions base URL</dt>");
        builder.OpenElement(71, "dd");
        builder.AddAttribute(72, "id", "transitions-url");
        // Empty until the SetTransitionsBaseUrlAction reducer runs. The page re-renders on that
        // state change because FluxorComponent subscribes to the injected IState.
        builder.AddContent(73, UIState.Value.TransitionsBaseUrl);
        builder.CloseElement();
        builder.AddMarkupContent(74, "<dt>ICSRT base URL</dt>");
        builder.OpenElement(75, "dd");
        builder.AddAttribute(76, "id", "icsrt-url");
        builder.AddContent(77, UIState.Value.IcsrtBaseUrl);
        builder.CloseElement();
        builder.AddMarkupContent(78, "<dt>Bridge beta access</dt>");
        builder.OpenElement(79, "dd");
        builder.AddAttribute(80, "id", "bridge-beta");
        // Null before the flag is set gives "unknown"; a loaded flag renders as "True" or "False",
        // from bool.ToString.
        builder.AddContent(81, UIState.Value.ShowBridgeBetaUI?.ToString() ?? "unknown");
        builder.CloseElement();
        builder.CloseElement();

        // Whether this renders depends on the ring dispatched in OnParametersSet; with no ring
        // query the user is Unspecified.
        builder.OpenComponent<ShowForReleaseRing>(82);
        builder.AddAttribute(83, "TargetRing", ReleaseRing.Beta);
        builder.AddAttribute(84, "ChildContent", (RenderFragment)(b => b.AddMarkupContent(85, "<p id=\"beta-feature\">Shown to the Beta ring and earlier</p>")));
        builder.CloseComponent();

        builder.OpenComponent<SupportButton>(86);
        builder.AddAttribute(87, "ButtonType", SupportButtonType.Button);
        builder.CloseComponent();

        builder.OpenComponent<TestTimelineChart>(88);
        builder.CloseComponent();
    }
}
