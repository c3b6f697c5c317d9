/*
 * Wraps JavaScript interop for a UI script module: importing the script as a module reference,
 * then calling its named functions for element overflow checks, the media dark-theme preference, a
 * theme listener and local storage. The theme helpers keep one "theme" key holding "dark" or
 * "light". Reading falls back to the media preference when the key is empty and writes that result
 * back, so later reads come from storage.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using zalrorel.product.ui.shared.Theme.Services;

namespace zalrorel.product.ui.shared.Extensions;
internal static class IjsObjectReferenceExtensions
{
    private static readonly string ThemeKey = "theme";
    private static readonly string LightThemeValue = "light";
    private static readonly string DarkThemeValue = "dark";
    private static readonly string JSIsDarkTheme = "isDarkTheme";
    private static readonly string JSCreateThemeListener = "createThemeListener";
    private static readonly string JSGetLocalStorage = "getLocalStorage";
    private static readonly string JSSetLocalStorage = "setLocalStorage";
    private static string JSIsOverflownByReference = "isOverflownWidthByReference";

    public static async Task<bool> IsOverflownByReferenceAsync(
        this IJSObjectReference jsObjRef,
        Microsoft.AspNetCore.Components.ElementReference? elementRef,
        string className
    )
    {
        // Returns whatever boolean the script function computes for the element and class name;
        // nothing is checked on the .NET side.
        return await jsObjRef.InvokeAsync<bool>(
            JSIsOverflownByReference,
            elementRef,
            className)
                .ConfigureAwait(false);
    }
    public static Task<IJSObjectReference> ModuleFactory(
           this IJSRuntime jsRuntime,
           string file
       )
    {
        // Uses JavaScript dynamic "import", so the file path must resolve to an ES module.
        return jsRuntime
            .InvokeAsync<IJSObjectReference>(
                identifier:"import",
                file)
            .AsTask();
    }

    public static async Task<bool> IsMediaDarkThemeAsync(
        this IJSObjectReference jsObjRef
    )
    {
        return await jsObjRef.InvokeAsync<bool>(
            JSIsDarkTheme
        ).ConfigureAwait(false);
    }

    public static async Task CreateMediaThemeListenerAsync(
        this IJSObjectReference jsObjRef,
        DotNetObjectReference<ThemeService>? DotNetInstance
    )
    {
        // Passes the .NET reference to the script so it can call back into that ThemeService
        // instance.
        await jsObjRef.InvokeVoidAsync(
            identifier:JSCreateThemeListener,
            DotNetInstance
        ).ConfigureAwait(false);
    }

    public static async Task<string> GetLocalStorageAsync(
        this IJSObjectReference jsObjRef,
        string key
    )
    {
        var storageValue = await jsObjRef.InvokeAsync<string>(
            identifier:JSGetLocalStorage,
            key
        ).ConfigureAwait(false);

        // The ! only silences the nullable warning; the value passes through unchanged, so callers
        // should still test for null or empty, as the theme reader does.
        return storageValue!;

    }

    public static async Task SetLocalStorageAsync(
       this IJSObjectReference jsObjRef,
       string key,
       string value
   )
    {
        await jsObjRef.InvokeVoidAsync(
            identifier: JSSetLocalStorage,
            key,
            value
        ).ConfigureAwait(false);

    }

    public static async Task<bool> GetLocalStorageThemeAsync(
        this IJSObjectReference jsObjRef
    )
    {
        bool IsDarkTheme;
        var localStorageTheme = await jsObjRef.GetLocalStorageAsync(
            ThemeKey
        );

        if(string.IsNullOrEmpty(localStorageTheme))
        {
            IsDarkTheme = await jsObjRef.IsMediaDarkThemeAsync();
            // Writing the detected preference back makes the next call take the storage branch
            // instead of the media query.
            await jsObjRef.SetLocalStorageThemeAsync(IsDarkTheme)
                          .ConfigureAwait(false);
            return IsDarkTheme;
        }

        // Exact, case-sensitive match: "dark" gives true, while "Dark", "light" or any other text
        // gives false.
        return localStorageTheme.Equals(DarkThemeValue);
    }

    public static async Task SetLocalStorageThemeAsync(
        this IJSObjectReference jsObjRef,
        bool IsDarkTheme
    )
    {
        string valueToSet = IsDarkTheme ? DarkThemeValue : LightThemeValue;

        await jsObjRef.SetLocalStorageAsync(
            ThemeKey,
            valueToSet
        ).ConfigureAwait(false);
    }
}
