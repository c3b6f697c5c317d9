/*
 * Tests ThemeToggle and Themes against a mocked theme.js module. A stored choice comes from
 * getLocalStorage, and when nothing is stored the answer from isDarkTheme is used instead. The
 * choice is saved through setLocalStorage, and a click switches it. Both components render in one
 * context, so a change made by the toggle must also reach Themes.
 */
using Microsoft.AspNetCore.Components;
using zalrorel.product.ui.shared.Theme;

namespace zalrorel.product.ui.shared.Tests;

public class ThemeTests : LibraryTestContext
{
    private readonly BunitJSModuleInterop module;

    public ThemeTests()
    {
        this.AddLibraryServices((_, _) => new HttpResponseMessage());
        // The import path, query string included, has to match the path the components import, or
        // these setups are not used.
        module = JSInterop.SetupModule("./_content/zalrorel.product.ui.shared/scripts/theme.js?638699587662029190");
        // Void calls are accepted with any arguments and recorded, so the tests can inspect their
        // Invocations.
        module.SetupVoid("createThemeListener", _ => true).SetVoidResult();
        module.SetupVoid("setLocalStorage", _ => true).SetVoidResult();
    }

    private IRenderedComponent<ThemeToggle> RenderToggleAndThemes(out IRenderedComponent<Themes> themes)
    {
        var toggle = Render<ThemeToggle>();
        // Each mode gets its own markup, so MarkupMatches shows which mode Themes chose.
        themes = Render<Themes>(parameters => parameters
            .Add(p => p.DarkMode, (RenderFragment)(b => b.AddMarkupContent(0, "<p>dark</p>")))
            .Add(p => p.LightMode, (RenderFragment)(b => b.AddMarkupContent(0, "<p>light</p>"))));
        return toggle;
    }

    [Fact]
    public void A_stored_dark_choice_is_restored()
    {
        module.Setup<string>("getLocalStorage", "theme").SetResult("dark");

        var toggle = RenderToggleAndThemes(out var themes);

        toggle.WaitForAssertion(() => Assert.Contains("theme-toggle--dark", toggle.Find("button").ClassName));
        Assert.Equal("Switch to the light theme", toggle.Find("button").GetAttribute("aria-label"));
        themes.WaitForAssertion(() => themes.MarkupMatches("<p>dark</p>"));
        // A stored choice means the system preference is never asked for.
        Assert.Empty(module.Invocations["isDarkTheme"]);
        // Every save made during the restore must keep the stored value.
        Assert.All(module.Invocations["setLocalStorage"], invocation => Assert.Equal("dark", invocation.Arguments[1]));
    }

    [Fact]
    public void With_nothing_stored_the_system_preference_decides_and_is_saved()
    {
        // A null result stands for nothing stored, which makes the components fall back to
        // isDarkTheme.
        module.Setup<string>("getLocalStorage", "theme").SetResult(null!);
        module.Setup<bool>("isDarkTheme").SetResult(true);

        var toggle = RenderToggleAndThemes(out var themes);

        toggle.WaitForAssertion(() => Assert.Contains("theme-toggle--dark", toggle.Find("button").ClassName));
        // The first save holds the theme taken from the system preference.
        Assert.Equal(["theme", "dark"], module.Invocations["setLocalStorage"][0].Arguments);
    }

    [Fact]
    public void A_toggle_saves_the_choice_and_re_renders()
    {
        module.Setup<string>("getLocalStorage", "theme").SetResult("light");
        var toggle = RenderToggleAndThemes(out var themes);
        toggle.WaitForAssertion(() => Assert.Equal("Switch to the dark theme", toggle.Find("button").GetAttribute("aria-label")));

        toggle.Find("button").Click();

        // After a click the button also gains theme-toggle--show-tip.
        toggle.WaitForAssertion(() => Assert.Equal("theme-toggle theme-toggle--dark theme-toggle--show-tip", toggle.Find("button").ClassName));
        themes.WaitForAssertion(() => themes.MarkupMatches("<p>dark</p>"));
        // `[^1]` picks the last save, which must be the newly chosen theme.
        Assert.Equal(["theme", "dark"], module.Invocations["setLocalStorage"][^1].Arguments);
    }
}
