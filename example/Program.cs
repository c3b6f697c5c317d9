/*
 * Starts the WebAssembly example host. App renders into the #app element and HeadOutlet after the
 * head element, and the services that the library's components and effects resolve are registered.
 * Fluxor is pointed at the assembly of ZalrorelUIModels to find feature states, reducers and
 * effects. The HttpClient's base is the host's own address.
 */
using BlazorApplicationInsights;
using Blazored.LocalStorage;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Radzen;
using SignIn;
using zalrorel.product.shared.Services;
using zalrorel.product.ui.shared.Configuration;
using zalrorel.product.ui.shared.Example;
using zalrorel.product.ui.shared.Services;
using zalrorel.product.ui.shared.zalrorelUI;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

builder.Services.AddRadzenComponents();
builder.Services.AddFluxor(options => options.ScanAssemblies(typeof(ZalrorelUIModels).Assembly));
builder.Services.AddBlazoredLocalStorage();
builder.Services.AddLocalization();
builder.Services.AddThemeService();
// Both BffApiService and BffUnauthenticatedApiService take this client through their constructors,
// so both send to the host's address.
builder.Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
builder.Services.AddScoped<BffUnauthenticatedApiService>();
builder.Services.AddScoped<IBffApiService, BffApiService>();
builder.Services.AddSignInStandIn();
builder.Services.AddScoped<IApplicationInsights, ApplicationInsights>();

await builder.Build().RunAsync();
