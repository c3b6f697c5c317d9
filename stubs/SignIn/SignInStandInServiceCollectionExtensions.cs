// Registers the sign-in stand-in in place of the real OpenID Connect provider, keeping the
// framework's remote-authentication services that RemoteAuthenticatorView injects.
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;

namespace SignIn;

public static class SignInStandInServiceCollectionExtensions
{
    public static IServiceCollection AddSignInStandIn(this IServiceCollection services)
    {
        services.AddScoped<SignInStandIn>();
        services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<SignInStandIn>());
        services.AddScoped<IRemoteAuthenticationService<RemoteAuthenticationState>>(sp => sp.GetRequiredService<SignInStandIn>());
        services.AddRemoteAuthentication<RemoteAuthenticationState, RemoteUserAccount, OidcProviderOptions>(_ => { });
        return services;
    }
}
