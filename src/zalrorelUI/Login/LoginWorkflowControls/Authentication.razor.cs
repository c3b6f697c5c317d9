/*
 * Routed page for /authentication/{action} that hands the action to RemoteAuthenticatorView and
 * shows RedirectToLogin after a failed login, a failed logout or a completed logout. It also reads
 * the authentication state at start-up and on each change. The first time the user is signed in,
 * it sets the Application Insights user context to the email claim, and after a logout it clears
 * that context.
 */
using System.Security.Claims;
using BlazorApplicationInsights;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;

namespace zalrorel.product.ui.shared.zalrorelUI.Login.LoginWorkflowControls
{
    [Route("/authentication/{action}")]
    public class Authentication : ComponentBase, IDisposable
    {
        [Inject]
        private IStringLocalizer<Authentication> Localizer { get; set; } = default!;
        [Inject] private IApplicationInsights? AppInsights { get; set; }
        [Parameter] public string Action { get; set; } = default!;
        [Inject] AuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
        [Inject] NavigationManager NavManager { get; set; } = default!;

        private bool authenticated = false;
        /// <summary>
        /// Set once the Application Insights user context has been set, so later state changes for
        /// this component instance do not set it again.
        /// </summary>
        private bool authenticatedOnce = false;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<RemoteAuthenticatorView>(0);
            __builder.AddAttribute(1, "Action", Action);
            __builder.AddAttribute(2, "OnLogInSucceeded", EventCallback.Factory.Create<RemoteAuthenticationState>(this, OnLogInSucceeded));
            __builder.AddAttribute(3, "OnLogOutSucceeded", EventCallback.Factory.Create<RemoteAuthenticationState>(this, OnLogOutSucceeded));
            __builder.AddAttribute(4, "LogInFailed", (RenderFragment<string>)(context => __builder2 =>
            {
                __builder2.OpenComponent<RedirectToLogin>(5);
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(6, "LogOutFailed", (RenderFragment<string>)(context => __builder2 =>
            {
                __builder2.OpenComponent<RedirectToLogin>(7);
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(8, "LogOutSucceeded", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<RedirectToLogin>(9);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Nothing extra happens on a successful login; the state handling below covers the
        /// signed-in case.
        /// </summary>
        private Task OnLogInSucceeded()
        {
            return Task.CompletedTask;
        }

        protected override void OnInitialized()
        {
            // Subscribing here pairs with the unsubscribe in Dispose; without that pairing the
            // provider would keep calling this component after it is gone.
            AuthenticationStateProvider.AuthenticationStateChanged += OnAuthenticationStateChanged;
        }

        protected override async Task OnInitializedAsync()
        {
            AuthenticationState authenticationState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            await HandleAuthenticationState(authenticationState);

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Event handlers must return void, so this method is async void; the awaited task is
        /// supplied by the provider.
        /// </summary>
        async void OnAuthenticationStateChanged(Task<AuthenticationState> authenticationTask)
        {
            var authenticationState = await authenticationTask;
            await HandleAuthenticationState(authenticationState);
        }

        private async Task HandleAuthenticationState(AuthenticationState authenticationState)
        {
            ClaimsPrincipal user = authenticationState.User;
            // A null Identity counts as not authenticated.
            authenticated = user.Identity?.IsAuthenticated ?? false;

            if (authenticated && !authenticatedOnce)
            {
                // With no Application Insights service injected, this returns before
                // StateHasChanged and leaves authenticatedOnce false, so each later signed-in
                // state repeats the check.
                if (AppInsights is null)
                {
                    return;
                }

                // A user without an email claim is recorded with an empty string.
                await AppInsights.SetAuthenticatedUserContext(user?.FindFirst("email")?.Value ?? string.Empty);

                authenticatedOnce = true;
            }

            // Reached on every call except the early return above.
            StateHasChanged();
        }

        // added for telemetry on log outs
        private async Task OnLogOutSucceeded()
        {
            // The call is skipped when no Application Insights service was injected.
            if (AppInsights is not null)
            {
                await AppInsights.ClearAuthenticatedUserContext();
            }
        }

        public void Dispose()
        {
            // Detaches the handler so the provider no longer holds a reference to this disposed
            // component.
            AuthenticationStateProvider.AuthenticationStateChanged -= OnAuthenticationStateChanged;
        }
    }
}
