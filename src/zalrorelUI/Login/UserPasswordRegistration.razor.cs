/*
 * Serves the password-registration page reached at /passwordregistration/{token}. Signed-in users
 * are redirected to the landing page, and everyone else gets a form built directly in the render
 * tree. On initialization the token is posted to a validation endpoint, and the reply fills
 * TokenExpired, AlreadyRegistered and the email held in the shared Settings object; TokenValid
 * records whether that lookup succeeded. Rendering picks the notice and the field states from
 * those flags, while the two password inputs write back into Settings through PasswordText and
 * ConfirmPasswordText, clearing errors on each edit. Submit either forwards an already-registered
 * user to login, or validates both fields locally, posts the new password and redirects on
 * success.
 */
using System;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using zalrorel.product.shared.common;
using zalrorel.product.ui.shared.Services;
using zalrorel.product.ui.shared.zalrorelUI.Support.Components;
using Radzen;
using Radzen.Blazor;

namespace zalrorel.product.ui.shared.zalrorelUI.Login
{
    [Route("/passwordregistration/{token}")]
    public class UserPasswordRegistration : ComponentBase
    {
        /// <summary>
        /// Added as a bare attribute to every element and markup fragment this component emits, so
        /// any style keyed to that attribute applies only to elements that carry it; new elements
        /// need it too.
        /// </summary>
        private const string ScopeId = "b-wcpqxd5uvn";

        /// <summary>
        /// Static icon markup shared by every danger notice; DangerNotificationMarkup embeds it
        /// verbatim, so it must stay well-formed HTML.
        /// </summary>
        private const string DangerIconMarkup =
            "<div class=\"DangerIcon\" " + ScopeId + ">" +
            "<svg width=\"20\" height=\"20\" viewBox=\"0 0 20 20\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\" " + ScopeId + ">" +
            "<g clip-path=\"url(#clip0_1160_265366)\" " + ScopeId + ">" +
            "<path d=\"M10 6.66663V9.99996M10 13.3333H10.0083M6.55001 1.66663H13.45L18.3333 6.54996V13.45L13.45 18.3333H6.55001L1.66667 13.45V6.54996L6.55001 1.66663Z\" stroke=\"#C42B18\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\" " + ScopeId + "></path></g>" +
            "<defs " + ScopeId + "><clipPath id=\"clip0_1160_265366\" " + ScopeId + "><rect width=\"20\" height=\"20\" fill=\"white\" " + ScopeId + "></rect></clipPath></defs></svg></div>";

        /// <summary>
        /// Route value from the URL; when it is empty or whitespace, IsTokenValid returns false
        /// without calling the server.
        /// </summary>
        [Parameter]
        public string Token { get; set; }

        /// <summary>
        /// True only when the validation call succeeded and returned a parsed body; false hides the
        /// password fields and shows only the generic problem notice.
        /// </summary>
        private bool TokenValid { get; set; }
        /// <summary>
        /// Copied from the validation reply; when set, it disables both password inputs and the
        /// submit button.
        /// </summary>
        private bool TokenExpired { get; set; }
        /// <summary>
        /// Also copied from the validation reply; when set, it hides the field rows through the
        /// "hidden" class, turns the button into a login button and makes Submit skip saving.
        /// </summary>
        private bool AlreadyRegistered { get; set; }

        /// <summary>
        /// Filled by AddComponentReferenceCapture during rendering and null before the first
        /// render, which is why every call on it is null-conditional.
        /// </summary>
        private PasswordInput passwordInput { get; set; }
        private PasswordInput confirmPasswordInput { get; set; }
        /// <summary>
        /// Binding target for the first input: writes go to Settings.Password, the value that is
        /// later submitted, and every edit clears both inputs' error text so messages from the last
        /// submit disappear.
        /// </summary>
        private string PasswordText
        {
            get
            {
                return Settings.Password;
            }
            set
            {
                Settings.Password = value;
                ResetPasswordErrors();
            }
        }

        /// <summary>
        /// Same pattern for the confirmation field; its value is only compared against PasswordText
        /// in ValidatePasswords and is not part of the save request.
        /// </summary>
        private string ConfirmPasswordText
        {
            get
            {
                return Settings.ConfirmPassword;
            }
            set
            {
                Settings.ConfirmPassword = value;
                ResetPasswordErrors();
            }
        }

        /// <summary>
        /// Single instance shared by the form's Data binding, the two password properties and
        /// IsTokenValid, which sets Email on it during initialization.
        /// </summary>
        private PasswordRegistrationSettings Settings = new PasswordRegistrationSettings();

        /// <summary>
        /// AuthorizeView chooses a branch from the authentication state: an authenticated user
        /// triggers a redirect from inside the fragment and gets no content, while anyone else gets
        /// the form.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
            {
                RedirectToLanding();
            }));
            builder.AddAttribute(2, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
            {
                BuildRegistrationForm(notAuthorizedBuilder);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers here and in the helper methods are fixed literals shared across
        /// methods; each must stay unique and constant for its position so the renderer can match
        /// frames between renders.
        /// </summary>
        private void BuildRegistrationForm(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(3, "<div class=\"background-container\" " + ScopeId + "><img src=\"img/PlatformLoginBackground.svg\" " + ScopeId + "></div>");
            builder.OpenComponent<RadzenTemplateForm<PasswordRegistrationSettings>>(4);
            builder.AddAttribute(5, "Data", Settings);
            builder.AddAttribute(6, "Submit", EventCallback.Factory.Create<PasswordRegistrationSettings>(this, Submit));
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(formContext => formBuilder =>
            {
                BuildFormContent(formBuilder);
            }));
            builder.CloseComponent();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "login-panel-container");
            builder.AddAttribute(10, ScopeId);
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "login-container");
            builder.AddAttribute(13, ScopeId);
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex flex-column");
            builder.AddAttribute(16, ScopeId);
            builder.AddMarkupContent(17, "<img src=\"img/zalrorel-svg-icons.svg#pulse-brand\" " + ScopeId + ">");

            // A failed lookup shows only the generic notice and no fields. A valid token shows the
            // fields, preceded by the expired notice or, if the token is not expired, by the
            // already-registered notice when that flag is set; expired wins when both flags are
            // true.
            if (TokenValid)
            {
                if (TokenExpired)
                {
                    builder.AddMarkupContent(18, DangerNotificationMarkup(
                        "Your registration email has expired. Please contact your account administrator or Cytevan support to obtain another registration email."));
                }
                else if (AlreadyRegistered)
                {
                    builder.AddMarkupContent(19, DangerNotificationMarkup(
                        "You have already registered. Please go to the login page to login.", "height: 70px"));
                }

                BuildPasswordFields(builder);
            }
            else
            {
                builder.AddMarkupContent(85, DangerNotificationMarkup(
                    "There was a problem with your registration email. Please contact your account administrator or Cytevan support to obtain another registration email."));
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(87, "footer");
            builder.AddAttribute(88, ScopeId);
            builder.OpenElement(89, "p");
            builder.AddAttribute(90, ScopeId);
            // The year is read from the clock at each render, so the footer follows the current
            // year.
            builder.AddContent(91, "© Cytevan " + DateTime.Now.Year.ToString() + " - " + localizer["Footer"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildPasswordFields(RenderTreeBuilder builder)
        {
            // For an already-registered user, the heading, email, labels and input rows get the
            // "hidden" class, which leaves only the button (now reading Login) and the support
            // link visible.
            string rowClass = AlreadyRegistered ? "hidden" : "row-container";
            string labelClass = AlreadyRegistered ? "hidden" : "password-label";

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", rowClass);
            builder.AddAttribute(22, ScopeId);
            builder.OpenElement(23, "text");
            builder.AddAttribute(24, "class", "sign-in-text");
            builder.AddAttribute(25, ScopeId);
            builder.AddContent(26, localizer["CreatePassword"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, ScopeId);

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, ScopeId);
            builder.OpenElement(32, "text");
            builder.AddAttribute(33, "class", rowClass);
            builder.AddAttribute(34, ScopeId);
            // Email comes from the validation reply; this method runs only when TokenValid is
            // true, so it has been set by then.
            builder.AddContent(35, Settings.Email);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(36, "<br " + ScopeId + ">");

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, ScopeId);
            builder.OpenElement(39, "text");
            builder.AddAttribute(40, "class", labelClass);
            builder.AddAttribute(41, ScopeId);
            builder.AddContent(42, localizer["Password"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", rowClass);
            builder.AddAttribute(46, ScopeId);
            builder.OpenComponent<PasswordInput>(47);
            // Disabled while the token is expired, so no new password can be typed; the submit
            // button below uses the same flag.
            builder.AddAttribute(48, "Disabled", TokenExpired);
            builder.AddAttribute(49, "Value", PasswordText);
            // Changes go through the PasswordText setter rather than straight into Settings, so
            // each change also clears both inputs' error text.
            builder.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PasswordText = value));
            builder.AddComponentReferenceCapture(51, component => passwordInput = (PasswordInput)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, ScopeId);
            builder.OpenElement(55, "text");
            builder.AddAttribute(56, "class", labelClass);
            builder.AddAttribute(57, ScopeId);
            builder.AddContent(58, localizer["ConfirmPassword"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", rowClass);
            builder.AddAttribute(62, ScopeId);
            builder.OpenComponent<PasswordInput>(63);
            builder.AddAttribute(64, "Disabled", TokenExpired);
            builder.AddAttribute(65, "Value", ConfirmPasswordText);
            builder.AddAttribute(66, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ConfirmPasswordText = value));
            builder.AddComponentReferenceCapture(67, component => confirmPasswordInput = (PasswordInput)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<RadzenButton>(69);
            builder.AddAttribute(70, "Disabled", TokenExpired);
            // The same submit button serves both cases; Submit checks AlreadyRegistered to decide
            // between going to login and saving.
            builder.AddAttribute(71, "Text", AlreadyRegistered ? localizer["Login"].Value : localizer["CreatePassword"].Value);
            builder.AddAttribute(72, "ButtonType", ButtonType.Submit);
            builder.AddAttribute(73, "style", "font-weight: 400; width: 100%;");
            builder.CloseComponent();

            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "support-box");
            builder.AddAttribute(77, ScopeId);
            builder.OpenElement(78, "a");
            builder.AddAttribute(79, "class", "support-link");
            // The empty href keeps the anchor styled as a link, while the prevented default on
            // click stops the browser from following it; the click only opens the support dialog.
            builder.AddAttribute(80, "href", "");
            builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenSupport));
            builder.AddEventPreventDefaultAttribute(82, "onclick", true);
            builder.AddAttribute(83, ScopeId);
            builder.AddContent(84, localizer["ContactSupport"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds a notice block from the shared icon and the description, which is inserted
        /// unescaped as markup, so callers pass fixed text only. Example: the style "height: 70px"
        /// yields style="height: 70px" on the outer div, and null adds no style attribute.
        /// </summary>
        private static string DangerNotificationMarkup(string description, string style = null)
        {
            string styleAttribute = style == null ? string.Empty : " style=\"" + style + "\"";
            return "<div class=\"row-container DangerNotification\"" + styleAttribute + " " + ScopeId + ">" +
                   DangerIconMarkup +
                   "<div class=\"DangerExpiredDescription\" " + ScopeId + ">" + description + "</div></div>";
        }

        /// <summary>
        /// Blazor renders once while this awaits, with TokenValid still false, and renders again
        /// when it completes with the real result.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            TokenValid = await IsTokenValid();
        }

        /// <summary>
        /// Returns true only for a success status with a non-null JSON body; a null response, an
        /// error status or a null body all return false and leave TokenExpired, AlreadyRegistered
        /// and Email unchanged.
        /// </summary>
        private async Task<bool> IsTokenValid()
        {   
            if (string.IsNullOrWhiteSpace(Token))
            {
                return false;
            }

            // The token is placed into the path as given, and the request body is an empty string.
            var response = await Api.PostAsync<string>($"api/v1/users/validatepasswordregtoken/{Token}", string.Empty);

            if (response?.IsSuccessStatusCode == true)
            {
                var validation = await response.Content.ReadFromJsonAsync<PasswordRegistrationValidationResult>();

                if (validation == null)
                {
                    return false;
                }

                TokenExpired = validation.TokenExpired;
                AlreadyRegistered = validation.AlreadyRegistered;
                Settings.Email = validation.Email;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on every edit of either field, so errors from the last submit disappear as soon as
        /// the user changes a value.
        /// </summary>
        private void ResetPasswordErrors()
        {
            passwordInput?.SetError(string.Empty);
            confirmPasswordInput?.SetError(string.Empty);
        }

        /// <summary>
        /// Checks in order and stops at the first failure: an invalid password marks only the first
        /// input, a mismatch marks both, and otherwise both are cleared. For example, a password
        /// rejected by Password.IsValid shows InvalidPassword even when the confirmation also
        /// differs.
        /// </summary>
        private void ValidatePasswords()
        {
            if (!Password.IsValid(PasswordText))
            {
                passwordInput?.SetError(localizer["InvalidPassword"]);
                confirmPasswordInput?.SetError(string.Empty);
            }
            else if (!Equals(PasswordText, ConfirmPasswordText))
            {
                passwordInput?.SetError(localizer["SamePasswordError"]);
                confirmPasswordInput?.SetError(localizer["SamePasswordError"]);
            }
            else
            {
                passwordInput?.SetError(string.Empty);
                confirmPasswordInput?.SetError(string.Empty);
            }
        }

        private void RedirectToLanding(bool passwordSaved = false, string emailAddress = null)
        {
            if(passwordSaved)
            {
                string encodedEmail = System.Web.HttpUtility.UrlEncode(emailAddress);
                Navigation.NavigateTo($"login?passwordsaved=true&emailAddress={encodedEmail}", false, true);
            }
            else
            {
                // An empty string navigates to the application's base address.
                Navigation.NavigateTo(string.Empty, false, true);
            }
        }

        [Inject]
        private DialogService DialogService { get; set; }
        [Inject]
        private BffUnauthenticatedApiService Api { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private IStringLocalizer<LoginEmailPage> localizer { get; set; }

        private async Task Submit(PasswordRegistrationSettings args)
        {
            // An already-registered user skips validation and the save call and goes to login with
            // the email prefilled.
            if (AlreadyRegistered)
            {
                string encodedEmail = System.Web.HttpUtility.UrlEncode(args.Email);
                Navigation.NavigateTo($"login?emailAddress={encodedEmail}", false, true);
                return;
            }

            ValidatePasswords();

            // Blocks the save when the password is empty or either input shows an error; the error
            // state comes from the ValidatePasswords call just above, so that call must run first.
            if (string.IsNullOrWhiteSpace(Settings?.Password) || (passwordInput?.showError ?? false) || (confirmPasswordInput?.showError ?? false))
            {
                return;
            }

            // Only the email, token and password are sent; ConfirmPassword never leaves the
            // client.
            var response = await Api.PostAsync("api/v1/users/passwordregistration", new 
            {
                Email = args.Email,
                Token = Token,
                Password = args.Password
            });

            // A failed request gives no response, which counts as a failed save.
            if (response?.IsSuccessStatusCode == true)
            {
                RedirectToLanding(true, args.Email);
            }
            else
            {
                // Both inputs show the same save error, which the next edit of either field
                // clears.
                passwordInput?.SetError(localizer["PasswordSaveFailed"]);
                confirmPasswordInput?.SetError(localizer["PasswordSaveFailed"]);
            }
        }

        /// <summary>
        /// Passed to the support link as a parameterless handler, so the mouse event arguments are
        /// ignored; the dialog title is the localized ContactSupport string.
        /// </summary>
        public async Task OpenSupport()
        {
            await DialogService.OpenAsync<SupportModal>(localizer["ContactSupport"], null, null);
        }

        /// <summary>
        /// Shape of the validation endpoint's JSON reply; ReadFromJsonAsync uses web defaults, so
        /// property names match case-insensitively when binding to the positional constructor.
        /// </summary>
        internal record PasswordRegistrationValidationResult(string Email, bool TokenExpired, bool AlreadyRegistered);

        /// <summary>
        /// Form model whose string.Empty defaults keep the bindings and the IsNullOrWhiteSpace
        /// check in Submit away from null before the user types.
        /// </summary>
        private class PasswordRegistrationSettings
        {
            public string Email { get; set; } = string.Empty;
            public string Password { get; set; } = string.Empty;
            public string ConfirmPassword { get; set; } = string.Empty;
        }
    }
}
