/*
 * Renders a support-request form inside a Radzen dialog and posts the filled-in SupportRequest to
 * the support endpoint. OnInitialized builds the localized texts and category options. When
 * RedirectToLogin is set, it also hooks the dialog service's close event to a login redirect,
 * which Dispose detaches again. OnInitializedAsync prefills name and email for a signed-in user
 * and drops the captcha requirement, then loads the captcha scripts and sets LoadCaptcha so the
 * widget appears for anonymous users. Captcha callbacks write the token into Model, whose
 * IsInvalid flag gates the Submit button; OnSubmit sends Model, shows the outcome as a
 * notification and closes the dialog on success.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using zalrorel.product.shared.Contracts.Support.V1.Models;
using zalrorel.product.ui.shared.zalrorelUI.Captcha;
using zalrorel.product.ui.shared.Services;
using Radzen;
using Radzen.Blazor;
using System.Linq.Expressions;
using System.Security.Claims;
using static zalrorel.product.shared.Contracts.Support.V1.Data;

namespace zalrorel.product.ui.shared.zalrorelUI.Support.Components
{
    /// <summary>
    /// Implements IDisposable so Blazor calls Dispose when the component leaves the render tree,
    /// which detaches the OnClose handler added for RedirectToLogin.
    /// </summary>
    public class SupportModal : ComponentBase, IDisposable
    {
        /// <summary>
        /// Supplied by an enclosing cascading authentication state when there is one and left null
        /// otherwise; OnInitializedAsync then asks the provider directly.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> AuthenticationStateTask { get; set; }

        /// <summary>
        /// Optional: without a localizer, OnInitialized falls back to raw category names and leaves
        /// every placeholder, validation and title text below at its null default.
        /// </summary>
        [Inject]
        private IStringLocalizer<SupportModal>? localizer { get; set; }

        [Inject]
        private IJSRuntime js { get; set; } = null!;

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        private DialogService DialogService { get; set; } = null!;

        [Inject]
        private Microsoft.Extensions.Configuration.IConfiguration Configuration { get; set; } = null!;

        [Inject]
        private BffUnauthenticatedApiService API { get; set; } = null!;
        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [Inject]
        private NotificationService NotificationService { get; set; } = null!;

        /// <summary>
        /// Read only once, in OnInitialized; changing it after initialization neither adds nor
        /// removes the login redirect.
        /// </summary>
        [Parameter]
        public bool RedirectToLogin { get; set; }

        /// <summary>
        /// Options for the category drop-down; empty until OnInitialized replaces it.
        /// </summary>
        private IEnumerable<GivaCategoryModel> Categories { get; set; } = Array.Empty<GivaCategoryModel>();

        /// <summary>
        /// Read from configuration on each access and handed to the captcha widget as its site key;
        /// null when the setting is absent.
        /// </summary>
        private string? CaptchaSiteKey => Configuration?.GetValue<string>("GoogleCaptcha");
        private bool IsCaptchaValid { get; set; }

        /// <summary>
        /// Starts with the captcha required; SetUserInfo turns that off for signed-in users, so
        /// their Submit button does not wait for a token.
        /// </summary>
        public SupportRequest Model { get; set; } = new()
        {
            IsCaptchaRequired = true
        };
        /// <summary>
        /// Display texts filled from the localizer in OnInitialized and read on every render of the
        /// form.
        /// </summary>
        internal string PlaceHolderFirstName { get; set; } = null!;
        internal string PlaceHolderLastName { get; set; } = null!;
        internal string PlaceHolderEmail { get; set; } = null!;
        internal string PlaceHolderPhoneNumber { get; set; } = null!;
        internal string PlaceHolderCategory { get; set; } = null!;
        internal string PlaceHolderIssueDescription { get; set; } = null!;

        // VALIDATION
        internal string ValidateFirstName { get; set; } = null!;
        internal string ValidateLastName { get; set; } = null!;
        internal string ValidateEmail { get; set; } = null!;
        internal string ValidatePhoneNumber { get; set; } = null!;
        internal string ValidateCategory { get; set; } = null!;
        internal string ValidateIssueDescription { get; set; } = null!;


        //MainText
        internal string ModalTitle { get; set; } = null!;
        internal string MainText { get; set; } = null!;

        protected override void OnInitialized()
        {
            if (localizer is not null)
            {
                // Select is deferred, so the localizer lookup for each category runs whenever the
                // drop-down enumerates Categories, not once here.
                Categories = GivaCategories.Select(category =>
                {
                    return new GivaCategoryModel(category.Name, category.NorId, localizer[category.Name]);
                });
                PlaceHolderFirstName = localizer["PlaceHolderFirstName"];
                PlaceHolderLastName = localizer["PlaceHolderLastName"];
                PlaceHolderEmail = localizer["PlaceHolderEmail"];
                PlaceHolderPhoneNumber = localizer["PlaceHolderPhoneNumber"];
                PlaceHolderCategory = localizer["PlaceHolderCategory"];
                PlaceHolderIssueDescription = localizer["PlaceHolderIssueDescription"];

                ValidateFirstName = localizer["ValidateFirstName"];
                ValidateLastName = localizer["ValidateLastName"];
                ValidateEmail = localizer["ValidateEmail"];
                ValidatePhoneNumber = localizer["ValidatePhoneNumber"];
                ValidateCategory = localizer["ValidateCategory"];
                ValidateIssueDescription = localizer["ValidateIssueDescription"];

                ModalTitle = localizer["ModalTitle"];
                MainText = localizer["MainText"];
            }
            else
            {
                // Without a localizer the display name is simply the category's own Name.
                Categories = GivaCategories.Select(category =>
                {
                    return new GivaCategoryModel(category.Name, category.NorId, category.Name);
                });
            }

            // Subscribes at most once per component instance, matched by the unsubscribe in
            // Dispose.
            if (RedirectToLogin)
            {
                DialogService.OnClose += Close;
            }

            base.OnInitialized();
        }

        /// <summary>
        /// Handler for DialogService.OnClose; the dialog result is ignored. The third argument
        /// replaces the current history entry instead of adding one, so Back does not return to the
        /// page that showed the dialog.
        /// </summary>
        private void Close(object obj)
        {
            NavigationManager.NavigateTo("login", false, true);
        }

        /// <summary>
        /// The service outlives this dialog, so the handler goes with it; otherwise closing any
        /// later dialog would send the user to the login page too.
        /// </summary>
        public void Dispose()
        {
            // Removing a handler that was never added does nothing, so this needs no
            // RedirectToLogin check.
            DialogService.OnClose -= Close;
        }

        protected override async Task OnInitializedAsync()
        {
            if (AuthenticationStateProvider is not null)
            {
                // The cascaded task is preferred; the provider is queried only when no cascading
                // value reached this component.
                var authenticationState = await (AuthenticationStateTask ?? AuthenticationStateProvider.GetAuthenticationStateAsync());
                if (authenticationState is not null)
                {
                    var isSignedIn = authenticationState.User?.Identity?.IsAuthenticated;
                    // IsAuthenticated arrives as a nullable bool here; only an explicit true
                    // prefills the form, so a missing identity counts as anonymous.
                    if (isSignedIn is true)
                    {
                        SetUserInfo(authenticationState.User!);
                    }
                }
            }

            // The captcha widget is not created until both scripts have loaded and one further
            // second has passed. LoadCaptcha is set before the method returns, so the render that
            // follows initialization shows it.
            await LoadJsLibraries();
            await Task.Delay(1000);
            LoadCaptcha = true;
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Starts both interop calls before awaiting either, so the module and the captcha API
        /// script load at the same time.
        /// </summary>
        private async Task LoadJsLibraries()
        {
            string[] jsApi = new string[] { "scripts/ts/GoogleCaptcha.js" };
            // render=explicit makes the reCAPTCHA API wait for widgets to be rendered by code
            // instead of scanning the page for them.
            string[] captchaApi = new string[]
            {
                "https://www.google.com/recaptcha/api.js?render=explicit"
            };
            var loadModuleTask = js.InvokeVoidAsync("loadModule", jsApi);
            var loadCaptchaApiTask = js.InvokeVoidAsync(
              "loadScript",
              captchaApi);
            await loadModuleTask;
            await loadCaptchaApiTask.ConfigureAwait(false);
        }

        /// <summary>
        /// Read by the NotAuthorized fragment in BuildRenderTree; stays false until
        /// OnInitializedAsync has loaded the scripts.
        /// </summary>
        public bool LoadCaptcha { get; set; }

        /// <summary>
        /// Bound to the form's Submit callback. The notification starts as a failure and switches
        /// to success only on a success status code, so a null response or any error status shows
        /// the failure text.
        /// </summary>
        private async Task OnSubmit()
        {
            if (API is not null)
            {
                NotificationMessage notification = new NotificationMessage()
                {
                    Severity = NotificationSeverity.Error,
                    Summary = "Failure",
                    Detail = "Something went wrong. Your request could not be processed.",
                    Duration = 3000
                };
                if (NavigationManager is not null)
                {
                    // Records the address of the page the dialog was opened from, so the request
                    // carries it.
                    Model.RequestUrl = NavigationManager.Uri;
                }
                var response = await API.PostAsync<SupportRequest>("api/v1/support", Model);
                using (response)
                {
                    if (response?.IsSuccessStatusCode == true)
                    {
                        notification.Detail = "Your request has been sent.";
                        notification.Summary = "Success";
                        notification.Severity = NotificationSeverity.Success;
                        // Passes Model as the dialog result; when RedirectToLogin is set, this
                        // close also sends the user to the login page.
                        DialogService?.Close(Model);
                    }
                    // Runs on both the success and the failure path, so one outcome message is
                    // shown per response.
                    NotificationService?.Notify(notification);
                }
            }

        }

        /// <summary>
        /// Invoked by the Captcha component with its token. Storing the token makes Model.IsInvalid
        /// false, and the re-render re-evaluates the Submit button's Disabled attribute.
        /// </summary>
        private void CaptchaSuccess(string captchaResponse)
        {
            Model.Captcha = captchaResponse;
            StateHasChanged();
        }

        /// <summary>
        /// Wired through an EventCallback&lt;string&gt; whose argument is ignored. Clearing the
        /// token makes IsInvalid true again while a captcha is required, and the EventCallback
        /// re-renders this component afterwards.
        /// </summary>
        private void CaptchaExpired()
        {
            Model.Captcha = null;
        }

        /// <summary>
        /// Missing claims become empty strings, which the required validators then reject, so the
        /// user must type them in. Example: a principal with given_name and email but no
        /// family_name leaves LastName empty.
        /// </summary>
        private void SetUserInfo(ClaimsPrincipal claimsPrincipal)
        {
            if (claimsPrincipal.Identity?.IsAuthenticated != true)
            {
                return;
            }
            Model.FirstName = claimsPrincipal.FindFirst(c => c.Type == "given_name")?.Value ?? "";
            Model.LastName = claimsPrincipal.FindFirst(c => c.Type == "family_name")?.Value ?? "";
            Model.Email = claimsPrincipal.FindFirst(c => c.Type == "email")?.Value ?? "";
            Model.IsCaptchaRequired = false;
        }

        /// <summary>
        /// Hand-written render tree. The sequence numbers are fixed literals that Blazor uses to
        /// diff renders, so they must stay unique and in source order; never compute them or reuse
        /// one when adding elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RadzenTemplateForm<SupportRequest>>(0);
            builder.AddAttribute(1, "Data", Model);
            // The form raises Submit only after its validators pass; the callback ignores the
            // SupportRequest argument and works on Model directly.
            builder.AddAttribute(2, "Submit", EventCallback.Factory.Create<SupportRequest>(this, OnSubmit));
            builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(editContext => form =>
            {
                form.OpenElement(4, "p");
                form.AddAttribute(5, "class", "mb-4 smalltext");
                form.AddContent(6, MainText);
                form.CloseElement();

                // FIRST NAME
                form.OpenComponent<RadzenRequiredValidator>(7);
                // A validator finds its input through this Component string, which must equal the
                // input's Name attribute; renaming one without the other quietly stops validation
                // for that field.
                form.AddAttribute(8, "Component", "FirstName");
                form.AddAttribute(9, "Text", ValidateFirstName);
                form.CloseComponent();
                form.OpenComponent<RadzenTextBox>(10);
                form.AddAttribute(11, "Name", "FirstName");
                form.AddAttribute(12, "Placeholder", PlaceHolderFirstName);
                form.AddAttribute(13, "class", "w-100 mb-4");
                form.AddAttribute(14, "Value", Model.FirstName);
                form.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.FirstName = value));
                // ValueExpression identifies the Model field to the EditContext, which the
                // validators need to attach their messages to this input.
                form.AddAttribute(16, "ValueExpression", (Expression<Func<string>>)(() => Model.FirstName));
                form.CloseComponent();

                // LAST NAME
                form.OpenComponent<RadzenRequiredValidator>(17);
                form.AddAttribute(18, "Component", "LastName");
                form.AddAttribute(19, "Text", ValidateLastName);
                form.CloseComponent();
                form.OpenComponent<RadzenTextBox>(20);
                form.AddAttribute(21, "Name", "LastName");
                form.AddAttribute(22, "Placeholder", PlaceHolderLastName);
                form.AddAttribute(23, "class", "w-100 mb-4");
                form.AddAttribute(24, "Value", Model.LastName);
                form.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.LastName = value));
                form.AddAttribute(26, "ValueExpression", (Expression<Func<string>>)(() => Model.LastName));
                form.CloseComponent();

                // EMAIL
                form.OpenComponent<RadzenEmailValidator>(27);
                // Two validators share one message: this one checks the address format, and the
                // required validator below catches an empty field.
                form.AddAttribute(28, "Component", "Email");
                form.AddAttribute(29, "Text", ValidateEmail);
                form.CloseComponent();
                form.OpenComponent<RadzenRequiredValidator>(30);
                form.AddAttribute(31, "Component", "Email");
                form.AddAttribute(32, "Text", ValidateEmail);
                form.CloseComponent();
                form.OpenComponent<RadzenTextBox>(33);
                form.AddAttribute(34, "Name", "Email");
                form.AddAttribute(35, "Placeholder", PlaceHolderEmail);
                form.AddAttribute(36, "class", "w-100 mb-4");
                form.AddAttribute(37, "Value", Model.Email);
                form.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.Email = value));
                form.AddAttribute(39, "ValueExpression", (Expression<Func<string>>)(() => Model.Email));
                form.CloseComponent();

                // PHONE NUMBER
                form.OpenComponent<RadzenRegexValidator>(40);
                form.AddAttribute(41, "Component", "PhoneNumber");
                form.AddAttribute(42, "Text", ValidatePhoneNumber);
                // The pattern demands the complete masked form: for example, (201) 555-0143
                // passes, while a half-filled (201) 55 fails.
                form.AddAttribute(43, "Pattern", "\\(\\d{3}\\)\\s\\d{3}-\\d{4}");
                form.CloseComponent();
                form.OpenComponent<RadzenRequiredValidator>(44);
                form.AddAttribute(45, "Component", "PhoneNumber");
                form.AddAttribute(46, "Text", ValidatePhoneNumber);
                form.CloseComponent();
                form.OpenComponent<RadzenMask>(47);
                form.AddAttribute(48, "Name", "PhoneNumber");
                form.AddAttribute(49, "Mask", "(***) ***-****");
                // Each * in the mask accepts one character matching CharacterPattern, so only
                // digits can be typed into the ten slots.
                form.AddAttribute(50, "CharacterPattern", "[0-9]");
                form.AddAttribute(51, "Placeholder", PlaceHolderPhoneNumber);
                form.AddAttribute(52, "class", "w-100 mb-4");
                form.AddAttribute(53, "Value", Model.PhoneNumber);
                form.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.PhoneNumber = value));
                form.AddAttribute(55, "ValueExpression", (Expression<Func<string>>)(() => Model.PhoneNumber));
                form.CloseComponent();

                // CATEGORY
                form.OpenComponent<RadzenRequiredValidator>(56);
                form.AddAttribute(57, "Component", "Category");
                form.AddAttribute(58, "Text", ValidateCategory);
                form.CloseComponent();
                // Binds the chosen category's NorId as an int into Model.Category, while
                // DisplayName supplies the text shown and filtered on.
                form.OpenComponent<RadzenDropDown<int>>(59);
                form.AddAttribute(60, "Name", "Category");
                form.AddAttribute(61, "AllowClear", false);
                form.AddAttribute(62, "TextProperty", "DisplayName");
                form.AddAttribute(63, "ValueProperty", "NorId");
                form.AddAttribute(64, "AllowFiltering", true);
                form.AddAttribute(65, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
                form.AddAttribute(66, "Multiple", false);
                form.AddAttribute(67, "Placeholder", PlaceHolderCategory);
                form.AddAttribute(68, "Data", Categories);
                form.AddAttribute(69, "class", "w-100 mb-4");
                form.AddAttribute(70, "Value", Model.Category);
                form.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Model.Category = value));
                form.AddAttribute(72, "ValueExpression", (Expression<Func<int>>)(() => Model.Category));
                form.CloseComponent();

                // ISSUE DESCRIPTION
                form.OpenComponent<RadzenRequiredValidator>(73);
                form.AddAttribute(74, "Component", "IssueDescription");
                form.AddAttribute(75, "Text", ValidateIssueDescription);
                form.CloseComponent();
                form.OpenComponent<RadzenTextArea>(76);
                form.AddAttribute(77, "Name", "IssueDescription");
                form.AddAttribute(78, "Placeholder", PlaceHolderIssueDescription);
                form.AddAttribute(79, "Rows", 8);
                form.AddAttribute(80, "class", "w-100");
                form.AddAttribute(81, "Value", Model.IssueDescription);
                form.AddAttribute(82, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.IssueDescription = value));
                form.AddAttribute(83, "ValueExpression", (Expression<Func<string>>)(() => Model.IssueDescription));
                form.CloseComponent();

                // BUTTONS AND CAPTCHA
                form.OpenElement(84, "div");
                form.AddAttribute(85, "class", "row mt-4");

                form.OpenElement(86, "div");
                form.AddAttribute(87, "class", "col pr-0");
                // AuthorizeView shows the NotAuthorized content only to anonymous users, which is
                // the case where Model still requires a captcha.
                form.OpenComponent<AuthorizeView>(88);
                form.AddAttribute(89, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorized =>
                {
                    notAuthorized.AddMarkupContent(90, "<label>Please check the box below to proceed</label>");
                }));
                form.CloseComponent();
                form.OpenComponent<RadzenButton>(91);
                form.AddAttribute(92, "Text", "Submit");
                form.AddAttribute(93, "ButtonType", ButtonType.Submit);
                // Re-evaluated on each render; while a captcha is required and no token is stored,
                // the button stays disabled.
                form.AddAttribute(94, "Disabled", Model.IsInvalid);
                form.AddAttribute(95, "ButtonStyle", ButtonStyle.Primary);
                form.AddAttribute(96, "class", "mr-1 float-right submitButton");
                form.CloseComponent();
                form.CloseElement();

                form.OpenElement(97, "div");
                form.OpenComponent<AuthorizeView>(98);
                form.AddAttribute(99, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorized =>
                {
                    // Until OnInitializedAsync sets LoadCaptcha, an anonymous user sees only the
                    // prompt label and a disabled button.
                    if (LoadCaptcha)
                    {
                        notAuthorized.OpenComponent<Captcha.Captcha>(100);
                        notAuthorized.AddAttribute(101, "OnCaptchaSuccess", EventCallback.Factory.Create<string>(this, CaptchaSuccess));
                        notAuthorized.AddAttribute(102, "OnCaptchaExpired", EventCallback.Factory.Create<string>(this, CaptchaExpired));
                        notAuthorized.AddAttribute(103, "SiteKey", CaptchaSiteKey);
                        notAuthorized.CloseComponent();
                    }
                }));
                form.CloseComponent();
                form.CloseElement();

                form.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds the drop-down text to the shared category record; the drop-down's ValueProperty and
        /// TextProperty name NorId and DisplayName as strings, so renaming either breaks the
        /// binding.
        /// </summary>
        public record GivaCategoryModel
        (string Name, int NorId, string DisplayName)
            : GivaCategory(Name, NorId)
        {

        }
        /// <summary>
        /// Form model that is also posted as the request body to the support endpoint.
        /// </summary>
        public class SupportRequest
        {
            public string FirstName { get; set; } = string.Empty;

            public string LastName { get; set; } = string.Empty;

            public string Email { get; set; } = string.Empty;

            public string PhoneNumber { get; set; } = string.Empty;

            /// <summary>
            /// Holds the chosen category's NorId and stays 0 until the user picks one.
            /// </summary>
            public int Category { get; set; }
            public string IssueDescription { get; set; } = string.Empty;

            public string RequestUrl { get; set; } = string.Empty;

            public string? Captcha { get; set; }
            public bool IsCaptchaRequired { get; set; }

            /// <summary>
            /// True when no captcha is needed or a non-empty token is present. Example: with the
            /// captcha required and Captcha null, null &gt; 0 is false, so the model is invalid; an
            /// empty string gives 0 &gt; 0, also invalid.
            /// </summary>
            private bool IsValid
            {
                get
                {
                    return (!IsCaptchaRequired || (this.Captcha?.Length > 0));
                }
            }
            /// <summary>
            /// Public inverse of the private IsValid, read by the Submit button's Disabled
            /// attribute.
            /// </summary>
            public bool IsInvalid
            {
                get
                {
                    return (!IsValid);
                }
            }
        }
    }
}
