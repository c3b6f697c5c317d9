/*
 * Declares the theme service contract: a settable dark-mode flag with a change event,
 * initialization, a server-mode query, an overflow check for an element reference against a CSS
 * class name, and async disposal.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using System.Web;

namespace zalrorel.product.ui.shared.Theme.Services
{
    public delegate void NotifyDarkModeStateChange(bool state);

    public interface IThemeService
    {
        bool DarkMode { get; set; }

        event NotifyDarkModeStateChange OnDarkModeStateChanged;

        bool GetIsServerMode();
        
        Task InitializeAsync();
        
        Task<bool> IsDarkModeAsync();

        Task<bool> IsOverflownByReferenceAsync(Microsoft.AspNetCore.Components.ElementReference? elementRef, string className);

        ValueTask DisposeAsync();
    }
}
