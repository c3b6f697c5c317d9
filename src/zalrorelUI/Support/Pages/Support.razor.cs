using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using zalrorel.product.ui.shared.zalrorelUI.Support.Components;

namespace zalrorel.product.ui.shared.zalrorelUI.Support.Pages;
/// <summary>
///     Base class to implement the Support page.
/// </summary>
[Route("/support")]
public class Support : ComponentBase
{
    /// <summary>
    ///     Reference to the rendered support button.
    /// </summary>
    private SupportButton supportButton { get; set; }

    /// <summary>
    ///     Renders the support button as a link.
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SupportButton>(0);
        builder.AddAttribute(1, "ButtonType", SupportButtonType.Link);
        // The reference is only set once the child has been rendered, which is why it is read in
        // OnAfterRenderAsync and not earlier.
        builder.AddComponentReferenceCapture(2, value => supportButton = (SupportButton)value);
        builder.CloseComponent();
    }

    /// <summary>
    ///     Opens the support form after the first render.
    /// </summary>
    /// <param name="firstRender"></param>
    /// <returns></returns>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Opens the form only once per page instance; the null check skips the call if the
        // reference was never captured.
        if (firstRender && supportButton is not null)
        {
            // A blank MouseEventArgs stands in for a click, since no real user click happens here.
            await supportButton.ShowSupportForm(new MouseEventArgs());
        }
    }
}
