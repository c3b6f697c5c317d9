using System.Net;
using Blazored.LocalStorage;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using zalrorel.product.shared.Services;
using zalrorel.product.ui.shared.Configuration;
using zalrorel.product.ui.shared.Services;
using zalrorel.product.ui.shared.zalrorelUI;

namespace zalrorel.product.ui.shared.Tests;

/// <summary>
/// Answers the BFF calls in tests and keeps each request with its body.
/// </summary>
public class BffHandler(Func<HttpRequestMessage, string?, HttpResponseMessage> answer) : HttpMessageHandler
{
    public List<(HttpRequestMessage Request, string? Body)> Requests { get; } = [];

    public static HttpResponseMessage Json(string json, HttpStatusCode status = HttpStatusCode.OK)
        => new(status) { Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json") };

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request, body));
        return answer(request, body);
    }
}

public static class TestHost
{
    /// <summary>
    /// Registers what the example's Program.cs registers, with the BFF answered by the handler.
    /// </summary>
    public static BffHandler AddLibraryServices(this BunitContext context, Func<HttpRequestMessage, string?, HttpResponseMessage> answer)
    {
        var handler = new BffHandler(answer);
        var services = context.Services;
        services.AddRadzenComponents();
        services.AddFluxor(options => options.ScanAssemblies(typeof(ZalrorelUIModels).Assembly));
        services.AddBlazoredLocalStorage();
        services.AddLocalization();
        services.AddThemeService();
        services.AddScoped(_ => new HttpClient(handler) { BaseAddress = new Uri("http://localhost/") });
        services.AddScoped<BffUnauthenticatedApiService>();
        services.AddScoped<IBffApiService, BffApiService>();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        return handler;
    }

    /// <summary>
    /// For what happens after the last render, such as an effect's result or an after-render call.
    /// </summary>
    public static async Task WaitUntilAsync(Func<bool> condition)
    {
        for (var i = 0; i < 150 && !condition(); i++)
        {
            await Task.Delay(20);
        }
        Assert.True(condition());
    }

    public static async Task<IStore> InitializeStoreAsync(this BunitContext context)
    {
        var store = context.Services.GetRequiredService<IStore>();
        await store.InitializeAsync();
        return store;
    }
}

/// <summary>
/// The library's ThemeService is only async-disposable, so the context is disposed asynchronously.
/// </summary>
public abstract class LibraryTestContext : BunitContext, IAsyncLifetime
{
    public Task InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();
}
