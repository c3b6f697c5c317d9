/*
 * Serves the sign-in page: a visitor who is already signed in is sent on to client selection, and
 * anyone else gets a form that takes an email address and starts an interactive sign-in with that
 * address and its domain as hints. Query parameters steer the flow: an email fills in the form, a
 * domain skips the form and starts sign-in at once, a saved-password flag shows a notice, and a
 * return URL is carried through the clients page. BuildRequestOptions builds the sign-in request
 * for both the domain path and Submit. The form model Settings is shared by the text box, the
 * prefill and Submit, and opening the page removes several local storage entries.
 */
using System;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using Radzen;
using Radzen.Blazor;
using zalrorel.product.ui.shared.zalrorelUI.Support.Components;

namespace zalrorel.product.ui.shared.zalrorelUI.Login
{
    /// <summary>
    /// The page is reached at /login, and the four query-string values below are bound before
    /// OnParametersSet runs.
    /// </summary>
    [Route("/login")]
    public class LoginEmailPage : ComponentBase
    {
        [Inject]
        private ILocalStorageService localStorage { get; set; }
        [Inject]
        private DialogService DialogService { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private IStringLocalizer<LoginEmailPage> localizer { get; set; }
        /// <summary>
        /// The page never navigates to this URL itself; it is passed on as the returnUrl of the
        /// clients page, both for a user who is already signed in and in the sign-in request.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "returnUrl")]
        public string ReturnUrl { get; set; }
        /// <summary>
        /// When true, the form's alert shows the password-saved message.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "passwordSaved")]
        public bool PasswordSaved { get; set; }
        /// <summary>
        /// When present, this is copied into the form's email on every parameter set, replacing
        /// whatever was typed.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "emailAddress")]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Any non-null value skips the form, because OnParametersSet starts sign-in at once with
        /// it as the domain hint.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "domain")]
        public string Domain { get; set; }
        /// <summary>
        /// This is the form model bound to the email box, and the template form passes this same
        /// instance to Submit.
        /// </summary>
        private EmailLoginSettings Settings = new EmailLoginSettings();
        private RadzenEmailValidator _emailValidator;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AuthorizeView>(0);
            // For a signed-in user this fragment renders nothing; rendering it replaces the
            // current history entry with the clients page.
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
            {
                RedirectToLanding();
            }));
            builder.AddAttribute(2, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => loginBuilder =>
            {
                loginBuilder.AddMarkupContent(3, "<div class=\"background-container\"><img src=\"img/PlatformLoginBackground.svg\"></div>");
                loginBuilder.OpenComponent<RadzenTemplateForm<EmailLoginSettings>>(4);
                loginBuilder.AddAttribute(5, "Data", Settings);
                // The Radzen template form calls Submit only after its validators pass.
                loginBuilder.AddAttribute(6, "Submit", EventCallback.Factory.Create<EmailLoginSettings>(this, Submit));
                // The markup does not use the form's EditContext; the validators find the text box
                // by its Name.
                loginBuilder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(formContext => formBuilder => BuildLoginForm(formBuilder)));
                loginBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildLoginForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "login-panel-container");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "login-container");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex flex-column");
            builder.AddMarkupContent(17, "<img src=\"img/zalrorel-svg-icons.svg#pulse-brand\">");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "sign-in-container");
            builder.OpenElement(21, "text");
            builder.AddAttribute(22, "class", "sign-in-text");
            builder.AddContent(24, localizer["SignInText"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.OpenComponent<Alert.Alert>(28);
            builder.AddAttribute(29, "Title", localizer["PasswordSaved"].Value);
            builder.AddAttribute(30, "ShowClose", true);
            builder.AddAttribute(31, "ShowAlert", PasswordSaved);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(33, "text");
            builder.AddAttribute(34, "class", "email-address");
            builder.AddContent(36, localizer["EmailAddressText"].Value);
            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row-container");
            builder.OpenComponent<RadzenTextBox>(41);
            builder.AddAttribute(42, "Class", "w-100");
            builder.AddAttribute(43, "Name", "Email");
            // Change is raised with the new text, and its handler overwrites the bound email with
            // a trimmed copy.
            builder.AddAttribute(44, "Change", EventCallback.Factory.Create<string>(this, OnLoginEmailChange));
            builder.AddAttribute(45, "Placeholder", localizer["EnterEmailPlaceholder"].Value);
            builder.AddAttribute(46, "Value", Settings.Email);
            builder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Settings.Email = value));
            builder.AddAttribute(48, "ValueExpression", (Expression<Func<string>>)(() => Settings.Email));
            builder.CloseComponent();
            // Both validators target the box named Email, and with Popup off each shows its own
            // message inline: one for an empty value, one for a malformed address.
            builder.OpenComponent<RadzenRequiredValidator>(50);
            builder.AddAttribute(51, "ref", "");
            builder.AddAttribute(52, "Component", "Email");
            builder.AddAttribute(53, "Text", localizer["EmailLoginErrorText"].Value);
            builder.AddAttribute(54, "Popup", false);
            builder.CloseComponent();
            builder.OpenComponent<RadzenEmailValidator>(56);
            builder.AddAttribute(58, "Component", "Email");
            builder.AddAttribute(59, "Text", localizer["ValidEmailErrorText"].Value);
            builder.AddAttribute(60, "Popup", false);
            // The captured validator lets later renders read IsValid for the Continue button; the
            // reference is set only after this render, so the button reflects the previous
            // validation.
            builder.AddComponentReferenceCapture(61, component => _emailValidator = (RadzenEmailValidator)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<RadzenButton>(62);
            builder.AddAttribute(63, "Text", localizer["ContinueBtnText"].Value);
            builder.AddAttribute(64, "ButtonType", ButtonType.Submit);
            // Disabled while the email validator rejects the address; before its first render it
            // counts as valid, leaving the button enabled.
            builder.AddAttribute(65, "Disabled", !(_emailValidator?.IsValid ?? true));
            builder.CloseComponent();

            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "contact-support-link-container");
            builder.OpenElement(70, "a");
            builder.AddAttribute(71, "href", "#");
            builder.AddAttribute(72, "id", "contactSupportLink");
            builder.AddAttribute(73, "class", "contact-support-link");
            builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenSupport));
            // The href is only a placeholder: the default navigation is suppressed, so a click
            // just opens the support dialog.
            builder.AddEventPreventDefaultAttribute(75, "onclick", true);
            builder.AddContent(77, localizer["ContactSupport"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(79, "footer");
            builder.OpenElement(81, "p");
            // The year comes from the local clock at each render.
            builder.AddContent(83, "© Fabrikam " + DateTime.Now.Year + " - " + localizer["Footer"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // Clear the values from local storage when going to the login page
            localStorage.RemoveItemAsync("Zalrorel_Pulse_SelectedClient");
            // Each removal is started without being awaited, so initialization does not wait for
            // local storage.
            localStorage.RemoveItemAsync("FilterState");
            localStorage.RemoveItemAsync("PopulationManagementStorage");
            localStorage.RemoveItemAsync("FeatureStateValues");
            localStorage.RemoveItemAsync("LastFeatureStateRefreshTime");
            localStorage.RemoveItemAsync("Telehealth");
            localStorage.RemoveItemAsync("fsvh");
        }

        protected override void OnParametersSet()
        {
            if (EmailAddress != null)
            {
                Settings.Email = EmailAddress;
            }

            if (Domain != null)
            {
                // Unlike Submit, this request carries only the domain hint, with no prompt or
                // login hint.
                var interactiveRequestOptions = BuildRequestOptions();
                interactiveRequestOptions.TryAddAdditionalParameter("domainHint", Domain);
                Navigation.NavigateToLogin("authentication/login", interactiveRequestOptions);
            }

            base.OnParametersSet();
        }

        private void OnLoginEmailChange(string text)
        {
            Settings.Email = text.Trim(); // Trim, remove starting and ending spaces
        }

        private void RedirectToLanding()
        {
            // With no return URL the user lands on client selection; otherwise the return URL is
            // escaped into a single query value, so its own query string stays with it.
            Navigation.NavigateTo((string.IsNullOrWhiteSpace(ReturnUrl)) ? "clients" : $"clients?returnUrl={Uri.EscapeDataString(ReturnUrl)}", forceLoad: false, replace: true);
        }

        private void Submit(EmailLoginSettings args)
        {
            MailAddress address = new MailAddress(args.Email);

            var interactiveRequestOptions = BuildRequestOptions();
            // prompt=login is the OpenID Connect value that asks the identity provider to request
            // credentials again even when it already holds a session.
            interactiveRequestOptions.TryAddAdditionalParameter("prompt", "login");
            interactiveRequestOptions.TryAddAdditionalParameter("loginHint", args.Email);
            interactiveRequestOptions.TryAddAdditionalParameter("domainHint", address.Host);
            // The options go to the app's authentication/login route, which starts the interactive
            // sign-in.
            Navigation.NavigateToLogin("authentication/login", interactiveRequestOptions);
        }

        /// <summary>
        /// Return URLs that contain "authentication" or equal the base URI are dropped, so signing
        /// in cannot send the user back into the sign-in flow. A kept URL becomes the absolute URL of
        /// clients?returnUrl=..., where the framework navigates after a successful sign-in.
        /// </summary>
        private InteractiveRequestOptions BuildRequestOptions()
        {
            // https://docs.microsoft.com/en-us/azure/active-directory-b2c/direct-signin?tabs=applications%2Cc-sharp&pivots=b2c-user-flow#redirect-the-user-to-azure-ad-b2c

            // When the ReturnUrl is null, this ternary is a shortcut to keep us from building a url to return to that will infinitely loop.
            var encodedReturnUrl = ReturnUrl != null && !ReturnUrl.Contains("authentication") && !ReturnUrl.Equals(Navigation.BaseUri)
                    ? Navigation.ToAbsoluteUri($"clients?returnUrl={Uri.EscapeDataString(ReturnUrl)}").AbsoluteUri
                    : string.Empty;

            // For a ReturnUrl of reports?id=5, the request's ReturnUrl is the base URI followed by
            // clients?returnUrl=reports%3Fid%3D5; a null or dropped URL gives an empty string.
            return new InteractiveRequestOptions
            {
                Interaction = InteractionType.SignIn,
                ReturnUrl = encodedReturnUrl
            };
        }
        /// <summary>
        /// This completes when the dialog closes, and any value the dialog returns is ignored.
        /// </summary>
        public async Task OpenSupport()
        {
            await DialogService.OpenAsync(localizer["ContactSupport"], ds => builder =>
            {
                builder.OpenElement(84, "div");
                builder.OpenComponent<SupportModal>(86);
                builder.AddAttribute(87, "RedirectToLogin", true);
                builder.CloseComponent();
                builder.CloseElement();
            });
        }

        private class EmailLoginSettings
        {
            public string Email { get; set; } = string.Empty;
        }
    }
}
