/*
 * Renders a large base ZalrorelCard of localized texts: a heading, a first line, and a row that
 * pairs a contact-support button with a second line. The button opens the SupportModal component
 * through the Radzen DialogService, with a localized title. All visible text comes from
 * IStringLocalizer keys, so changing the wording means editing the resources, not this code.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Radzen.Blazor;
using System.Threading.Tasks;
using System.Net.Http.Json;
using Radzen;
using Microsoft.JSInterop;

using System.Net.Http;
using ZalrorelUI = zalrorel.product.ui.shared.zalrorelUI;


namespace zalrorel.product.ui.shared.zalrorelUI.Login.LoginWorkflowControls
{
    [Route("/inactiveuser")]
    public class InactiveUser : ComponentBase
    {
        [Inject] private IStringLocalizer<InactiveUser> localizer { get; set; } = default!;
        [Inject] DialogService DialogService { get; set; } = default!;

        /// <summary>
        /// Awaits the dialog until it closes and returns the value it closed with as a
        /// SupportRequest; the mouse arguments are not used.
        /// </summary>
        public async Task<ZalrorelUI.Support.Components.SupportModal.SupportRequest> ShowSupportForm(MouseEventArgs mouseEventArgs)
        {
            // The dialog title is the localized ContactSupportModalTitle string, passed through
            // its implicit conversion to string.
            return await DialogService.OpenAsync<ZalrorelUI.Support.Components.SupportModal>(localizer["ContactSupportModalTitle"]);
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The large base card frames all of the page content.
            __builder.OpenComponent<ZalrorelCard>(0);
            __builder.AddAttribute(1, "CardStyle", ZalrorelCardStyles.Base);
            __builder.AddAttribute(2, "Size", ZalrorelCardSizes.Large);
            __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<global::Radzen.Blazor.RadzenStack>(4);
                __builder2.AddAttribute(5, "Orientation", Orientation.Vertical);
                // The nested stacks narrow their spacing from lg here to md and then to xs for the
                // button row.
                __builder2.AddAttribute(6, "class", "zalrorel-gap-lg");
                __builder2.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<ZalrorelText>(8);
                    __builder3.AddAttribute(9, "TypographyStyle", ZalrorelTypographyStyles.HeadingsDefaultM);
                    __builder3.AddAttribute(10, "ColorStyle", ZalrorelColorStyles.NeutralNeutral900);
                    __builder3.AddAttribute(11, "HtmlElement", ZalrorelTextElementTypes.div);
                    // .Value gives the localized text; with the default localizer a key that has
                    // no resource entry yields the key name itself, so the page shows
                    // InactiveUserHeader rather than failing.
                    __builder3.AddAttribute(12, "Text", localizer["InactiveUserHeader"].Value);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(13, "\n        ");
                    __builder3.OpenComponent<global::Radzen.Blazor.RadzenStack>(14);
                    __builder3.AddAttribute(15, "Orientation", Orientation.Vertical);
                    __builder3.AddAttribute(16, "class", "zalrorel-gap-md");
                    __builder3.AddAttribute(17, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<ZalrorelText>(18);
                        __builder4.AddAttribute(19, "TypographyStyle", ZalrorelTypographyStyles.BodyMediumDefault);
                        __builder4.AddAttribute(20, "ColorStyle", ZalrorelColorStyles.NeutralNeutral900);
                        __builder4.AddAttribute(21, "HtmlElement", ZalrorelTextElementTypes.div);
                        __builder4.AddAttribute(22, "Text", localizer["InactiveUserFirstLine"].Value);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(23, "\n            ");
                        __builder4.OpenComponent<global::Radzen.Blazor.RadzenStack>(24);
                        // Horizontal, placing the support button and the second line side by side.
                        __builder4.AddAttribute(25, "Orientation", Orientation.Horizontal);
                        __builder4.AddAttribute(26, "class", "zalrorel-gap-xs");
                        __builder4.AddAttribute(27, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<global::Radzen.Blazor.RadzenButton>(28);
                            __builder5.AddAttribute(29, "Text", localizer["ContactSupportLinkText"].Value);
                            // ShowSupportForm's Task<SupportRequest> is accepted as a plain Task,
                            // so the returned request is discarded; because this component is the
                            // receiver, it re-renders once the dialog closes.
                            __builder5.AddAttribute(30, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ShowSupportForm));
                            __builder5.AddAttribute(31, "ButtonStyle", ButtonStyle.Info);
                            // The Info button style is combined with the zalrorel-underline-hover
                            // class for the button's look.
                            __builder5.AddAttribute(32, "class", "zalrorel-underline-hover");
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(33, "\n                ");
                            __builder5.OpenComponent<ZalrorelText>(34);
                            __builder5.AddAttribute(35, "TypographyStyle", ZalrorelTypographyStyles.BodyMediumDefault);
                            __builder5.AddAttribute(36, "ColorStyle", ZalrorelColorStyles.NeutralNeutral900);
                            __builder5.AddAttribute(37, "HtmlElement", ZalrorelTextElementTypes.div);
                            // Uses the same typography and color as the first line, so the two
                            // lines match.
                            __builder5.AddAttribute(38, "Text", localizer["InactiveUserSecondLine"].Value);
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
