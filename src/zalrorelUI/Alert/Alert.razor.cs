/*
 * Renders a dismissible success alert. When ShowAlert is true it emits a container with a success
 * icon, a styled title, the message and, if ShowClose is set, a close button. Clicking the button
 * runs HideAlert, which clears ShowAlert so that later renders emit nothing.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI.Alert;

/// <summary>
/// Alert
/// </summary>
public class Alert : ComponentBase
{
    /// <summary>
    /// Title
    /// </summary>
    [Parameter]
    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// Message
    /// </summary>
    [Parameter]
    public string Message { get; set; } = string.Empty;

    /// <summary>
    /// ShowAlert
    /// </summary>
    [Parameter]
    public bool ShowAlert { get; set; } = true;

    /// <summary>
    /// ShowClose
    /// </summary>
    [Parameter]
    public bool ShowClose { get; set; }

    /// <summary>
    ///  Set ShowAlert to false to hide the alert.
    /// </summary>
    public void HideAlert()
    {
        // A parent re-render that passes ShowAlert again overwrites this value.
        ShowAlert = false;
    }

    /// <summary>
    /// Renders the success alert with its icon, title, message and optional close button.
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // When hidden, no markup at all is produced, not even the outer container.
        if (!ShowAlert)
        {
            return;
        }

        // Sequence numbers are fixed per source position. The close-button branch keeps 15 to 21
        // whether or not it renders, so the renderer's diffing can match elements between renders.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "alert alert-success alert-dismissible fade show d-flex alert-container");
        builder.AddAttribute(2, "role", "alert");
        builder.AddMarkupContent(3, "<div><img src=\"img/success.svg\"></div>");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "ml-2");
        builder.OpenComponent<ZalrorelText>(6);
        builder.AddAttribute(7, "TypographyStyle", ZalrorelTypographyStyles.HeadingsDefaultXS);
        builder.AddAttribute(8, "ColorStyle", ZalrorelColorStyles.SpecialSuccessSuccessDark);
        builder.AddAttribute(9, "Text", Title);
        builder.AddAttribute(10, "HtmlElement", ZalrorelTextElementTypes.div);
        builder.AddAttribute(11, "Visible", true);
        builder.AddAttribute(12, "class", "mb-2");
        builder.CloseComponent();
        builder.OpenElement(13, "div");
        // The cast makes HTML inside Message render as markup instead of escaped text.
        builder.AddContent(14, (MarkupString)Message);
        builder.CloseElement();
        builder.CloseElement();

        if (ShowClose)
        {
            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "type", "button");
            builder.AddAttribute(17, "class", "close bootstrap-alert-close alert-close-button");
            builder.AddAttribute(18, "data-dismiss", "alert");
            builder.AddAttribute(19, "aria-label", "Close");
            // Creating the callback with this as receiver makes the component re-render after
            // HideAlert runs.
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create(this, HideAlert));
            builder.AddMarkupContent(21, "<span aria-hidden=\"true\">&times;</span>");
            builder.CloseElement();
        }

        // Closes the outer alert div, so the close button sits inside it after the text block.
        builder.CloseElement();
    }
}
