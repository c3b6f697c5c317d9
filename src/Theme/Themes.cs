/*
 * Shows the DarkMode fragment while the injected service reports dark mode, and the LightMode
 * fragment otherwise, which includes the case where no service is available. It awaits the
 * service's initialization, then subscribes so that later mode changes rerender it, and it
 * unsubscribes on disposal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using zalrorel.product.ui.shared.Theme.Services;
using System;
using System.Threading.Tasks;

namespace zalrorel.product.ui.shared.Theme;

public class Themes : ComponentBase, IDisposable
{
    [Inject] public IThemeService? ThemeService { get; set; }

    [Parameter] public RenderFragment? DarkMode { get; set; }
    [Parameter] public RenderFragment? LightMode { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (ThemeService is not null)
        {
            await ThemeService.InitializeAsync();
            // Subscribing after initialization misses the event that InitializeAsync raises, but
            // the render after OnInitializedAsync already reads the initialized state.
            ThemeService.OnDarkModeStateChanged += OnDarkModeChanged;
        }

        await base.OnInitializedAsync();
    }

    private void OnDarkModeChanged(bool State)
    {
        StateHasChanged();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (ThemeService is not null)
            {
                ThemeService.OnDarkModeStateChanged -= OnDarkModeChanged;
            }
        }
    }

    ~Themes()
    {
        // The finalizer passes false, so it leaves the event subscription untouched.
        Dispose(disposing: false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (ThemeService is not null && ThemeService.DarkMode is true)
        {
            if (DarkMode is not null)
            {
                __builder.AddContent(0, DarkMode);
            }
            // In dark mode a missing DarkMode fragment renders nothing, not the light fragment.
            return;
        }

        if (LightMode is not null)
        {
            __builder.AddContent(1, LightMode);
        }
    }
}
