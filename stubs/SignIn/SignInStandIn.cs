// Stand-in for the OpenID Connect sign-in service (a sign-in service is not rebuilt here). It asks
// for no password: signing in makes the user named by the request's loginHint (else a user at its
// domainHint) signed in, with email, given_name and family_name claims taken from that address.
// The user is kept in the tab's sessionStorage, so a reload stays signed in as a real session would.
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.JSInterop;

namespace SignIn;

public class SignInStandIn(IJSRuntime js) : AuthenticationStateProvider, IRemoteAuthenticationService<RemoteAuthenticationState>
{
    private const string StorageKey = "signInStandIn.email";
    private string? email;
    private bool restored;

    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        if (!restored)
        {
            restored = true;
            // A sign-in that finished while this read was under way wins over the stored value.
            var stored = await js.InvokeAsync<string?>("sessionStorage.getItem", StorageKey);
            email ??= stored;
        }
        return new AuthenticationState(email is null ? new ClaimsPrincipal(new ClaimsIdentity()) : UserFor(email));
    }

    public async Task<RemoteAuthenticationResult<RemoteAuthenticationState>> SignInAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context)
    {
        string? loginHint = null, domainHint = null;
        context.InteractiveRequest?.TryGetAdditionalParameter("loginHint", out loginHint);
        context.InteractiveRequest?.TryGetAdditionalParameter("domainHint", out domainHint);
        var address = !string.IsNullOrWhiteSpace(loginHint) ? loginHint : !string.IsNullOrWhiteSpace(domainHint) ? $"user@{domainHint}" : null;
        if (address is null)
        {
            return new() { Status = RemoteAuthenticationStatus.Failure, ErrorMessage = "The sign-in request named no user and no domain." };
        }

        await SetUserAsync(address);
        return new() { Status = RemoteAuthenticationStatus.Success, State = context.State };
    }

    public async Task<RemoteAuthenticationResult<RemoteAuthenticationState>> SignOutAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context)
    {
        await SetUserAsync(null);
        return new() { Status = RemoteAuthenticationStatus.Success, State = context.State };
    }

    // Nothing redirects to a provider, so no callback has anything to complete.
    public Task<RemoteAuthenticationResult<RemoteAuthenticationState>> CompleteSignInAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context)
        => Task.FromResult(new RemoteAuthenticationResult<RemoteAuthenticationState> { Status = RemoteAuthenticationStatus.OperationCompleted });

    public Task<RemoteAuthenticationResult<RemoteAuthenticationState>> CompleteSignOutAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context)
        => Task.FromResult(new RemoteAuthenticationResult<RemoteAuthenticationState> { Status = RemoteAuthenticationStatus.OperationCompleted });

    private async Task SetUserAsync(string? address)
    {
        email = address;
        restored = true;
        await (address is null ? js.InvokeVoidAsync("sessionStorage.removeItem", StorageKey) : js.InvokeVoidAsync("sessionStorage.setItem", StorageKey, address));
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }

    /// <summary>
    /// jane.doe@example.com gives Jane and Doe; a local part without a dot gives only a given name.
    /// </summary>
    private static ClaimsPrincipal UserFor(string address)
    {
        var names = address.Split('@')[0].Split('.', 2);
        static string Capitalized(string name) => name.Length == 0 ? name : char.ToUpperInvariant(name[0]) + name[1..];
        return new ClaimsPrincipal(new ClaimsIdentity(
        [
            new Claim("email", address),
            new Claim("name", address),
            new Claim("given_name", Capitalized(names[0])),
            new Claim("family_name", names.Length > 1 ? Capitalized(names[1]) : string.Empty),
        ], authenticationType: "SignInStandIn", nameType: "name", roleType: "role"));
    }
}
