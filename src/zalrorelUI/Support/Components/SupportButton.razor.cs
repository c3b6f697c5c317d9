/*
 * Renders a contact-support control, either a styled button with a tools icon or a plain anchor
 * depending on ButtonType, and both open the support modal in a dialog when clicked. The label is
 * looked up once at initialization and reused on every render.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Radzen;

namespace zalrorel.product.ui.shared.zalrorelUI.Support.Components
{
    public class SupportButton : ComponentBase
    {
        /// <summary>
        /// Set in OnInitialized and shown by both render branches.
        /// </summary>
        internal string ContactSupport;

        [Inject]
        private DialogService DialogService { get; set; }
        [Inject]
        private IStringLocalizer<SupportModal> localizer { get; set; }

        [Parameter]
        public SupportButtonType ButtonType { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Only Button renders the button element; every other value falls through to the
            // anchor, which has no href and so sets a pointer cursor.
            if (ButtonType == SupportButtonType.Button)
            {
                builder.OpenElement(0, "button");
                builder.AddAttribute(1, "type", "button");
                builder.AddAttribute(2, "id", "supportButton");
                builder.AddAttribute(3, "class", "contact-support-button");
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowSupportForm));
                builder.AddMarkupContent(6, "<img src=\"img/tools.svg\">");
                builder.AddContent(7, ContactSupport);
                builder.CloseElement();
                return;
            }

            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "id", "supportButton");
            builder.AddAttribute(10, "style", "cursor: pointer");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowSupportForm));
            builder.AddContent(13, ContactSupport);
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            ContactSupport = localizer["ContactSupport"];
        }
        public async Task<SupportModal.SupportRequest> ShowSupportForm(MouseEventArgs mouseEventArgs)
        {
            // This completes when the dialog closes and returns the value the dialog closed with
            // as a SupportRequest; the onclick callback discards it.
            return await DialogService.OpenAsync<SupportModal>(localizer["ModalTitle"]);
        }
    }
}
