/*
 * Renders one h3 heading at the /accessdenied route, whose text is the localized "AccessDenied"
 * string from the Login resource localizer, built directly in BuildRenderTree without a Razor
 * template.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace zalrorel.product.ui.shared.zalrorelUI.Login.LoginWorkflowControls
{
    [Route("/accessdenied")]
    public class AccessDenied : ComponentBase
    {
        [Inject] private IStringLocalizer<Login> localizer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h3");
            builder.AddContent(1, localizer["AccessDenied"].Value);
            builder.CloseElement();
        }
    }
}
