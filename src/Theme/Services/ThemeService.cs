/*
 * Holds the shared dark-mode state and bridges it to a browser script module that is imported
 * once, on first use. Every change goes through SetDarkModeAsync, which stores the flag, saves it
 * through the module and raises OnDarkModeStateChanged. Browser preference changes come back
 * through DarkModeStateChanged from a listener that InitializeAsync registers once. DarkMode stays
 * false until InitializeAsync has read the stored choice.
 */
using zalrorel.product.ui.shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace zalrorel.product.ui.shared.Theme.Services;

public class ThemeService : IThemeService, IAsyncDisposable
{
    private bool _darkMode;
    private readonly IJSRuntime _jsRuntime;
    /// <summary>
    /// Lazy gives all callers one shared import task, which the first GetModuleInstance call
    /// starts.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> _moduleTask;
    private bool? _cachedIsServer;
    private readonly string ScriptFile = "./_content/zalrorel.product.ui.shared/scripts/theme.js?638699587662029190";

    public ThemeService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
        _moduleTask = new(() => jsRuntime.ModuleFactory(ScriptFile));
    }

    public bool DarkMode
    {
        get => _darkMode;
        set
        {
            // The setter only starts SetDarkModeAsync and returns before the save and the event
            // have completed.
            SetDarkModeAsync(value).GetAwaiter();
        }
    }

    public event NotifyDarkModeStateChange? OnDarkModeStateChanged;

    public bool GetIsServerMode()
    {
        if (!_cachedIsServer.HasValue)
        {
            // Only an in-process runtime counts as client side, so its absence is read as server
            // mode; the answer is cached after the first call.
            _cachedIsServer = !(_jsRuntime is IJSInProcessRuntime);
        }

        return _cachedIsServer.Value;
    }

    private async Task SetDarkModeAsync(bool value)
    {
        // The field is set before the first await, so DarkMode already reads the new value while
        // the save is pending.
        _darkMode = value;
        var module = await GetModuleInstance();
        await module.SetLocalStorageThemeAsync(_darkMode);
        OnDarkModeStateChanged?.Invoke(DarkMode);
    }

    [JSInvokable]
    public async Task DarkModeStateChanged(bool state)
    {
        await SetDarkModeAsync(state).ConfigureAwait(false);
    }

    public async Task<bool> IsDarkModeAsync()
    {
        var module = await GetModuleInstance();
        // Assigning through the setter also saves the browser's media preference and raises the
        // change event.
        DarkMode = await module.IsMediaDarkThemeAsync();
        return DarkMode;
    }

    public async Task<bool> IsOverflownByReferenceAsync(ElementReference? elementRef, string className)
    {
        var module = await GetModuleInstance();
        return await module.IsOverflownByReferenceAsync(elementRef, className);
    }
    private Task? initialized;
    private DotNetObjectReference<ThemeService>? dotNetInstance;
    public async Task InitializeAsync()
    {
        // Set before the first await so a second concurrent call waits for the first instead of
        // registering another listener or saving the mode before the stored choice is read.
        await (initialized ??= InitializeOnceAsync());

        await SetDarkModeAsync(DarkMode).ConfigureAwait(false);
    }

    private async Task InitializeOnceAsync()
    {
        dotNetInstance = DotNetObjectReference.Create(this);
        var module = await GetModuleInstance();
        await module.CreateMediaThemeListenerAsync(dotNetInstance);

        // First initialization begins with the stored choice, else the browser's preference,
        // which is then saved.
        _darkMode = await module.GetLocalStorageThemeAsync();
    }

    private async Task<IJSObjectReference> GetModuleInstance()
        => await _moduleTask.Value;

    public async ValueTask DisposeAsync()
    {
        // The media listener calls back through this reference, so it goes with the service.
        dotNetInstance?.Dispose();
        // The module is disposed only if an import was started, so disposing never begins one.
        if (_moduleTask.IsValueCreated is true)
        {
            await (await _moduleTask.Value).DisposeAsync();
        }
    }
}
