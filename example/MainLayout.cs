using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using zalrorel.product.ui.shared.Theme;
using zalrorel.product.ui.shared.zalrorelUI;
using zalrorel.product.ui.shared.zalrorelUI.Layout;

namespace zalrorel.product.ui.shared.Example;

public class MainLayout : FluxorLayout
{
    [Inject] private IState<ZalrorelUIState> UIState { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "header");
        builder.AddAttribute(1, "class", "example-header");
        builder.OpenComponent<ThemeToggle>(2);
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenComponent<Banner>(3);
        builder.AddAttribute(4, "Title", "Example banner");
        builder.AddAttribute(5, "Description", "Closing it dispatches BannerStateAction.");
        builder.AddAttribute(6, "AlertStyle", AlertStyle.Info);
        builder.AddAttribute(7, "AlertVisible", UIState.Value.Banner.IsVisible ?? true);
        builder.CloseComponent();
        builder.OpenElement(8, "main");
        builder.AddContent(9, Body);
        builder.CloseElement();
        builder.OpenComponent<Footer>(10);
        builder.AddAttribute(11, "Terms", "Example terms of use");
        builder.CloseComponent();
    }
}
