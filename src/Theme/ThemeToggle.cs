/*
 * Renders a button that flips the shared dark-mode setting and redraws itself whenever the service
 * reports a change. A click goes through the DarkMode setter, the service saves the value and
 * raises its event, and OnDarkModeChanged rerenders, which recomputes the class list and the
 * aria-label. The handler is attached in OnInitializedAsync and detached in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using zalrorel.product.ui.shared.Theme.Services;
using System.Threading.Tasks;

namespace zalrorel.product.ui.shared.Theme
{
    public class ThemeToggle : ComponentControlBase
    {
        [Inject] public IThemeService? themeService { get; set; }

        [Parameter] public bool ShowTooltip { get; set; } = true;

        [Parameter] public string DarkTipMessage { get; set; } = "Switch to the dark theme";

        [Parameter] public string LightTipMessage { get; set; } = "Switch to the light theme";

        private string GetToolTip()
        {
            // DarkMode is a plain bool, so "is false" means light mode, which offers the dark
            // theme.
            if (themeService!.DarkMode is false)
            {
                return DarkTipMessage;
            }

            return LightTipMessage;
        }

        [Parameter]
        public ThemeToggleSizeType ButtonSize { get; set; }

        private const string CssBase = "theme-toggle";

        private const string CssModifier = "--";

        private const string CssSizeDefault = "";
        private const string CssSizeMedium = "theme-toggle--med";
        private const string CssSizeLarge = "theme-toggle--lrg";
        private const string CssSizeExtraLarge = "theme-toggle--xlrg";

        private const string CssLight = "theme-toggle--light";
        private const string CssDark = "theme-toggle--dark";
        private const string CssShowTip = "theme-toggle--show-tip";

        protected internal override string GetComponentCssClass()
        {
            // A size value outside the enum falls back to the empty default class.
            var sizeCss = ButtonSize switch
            {
                ThemeToggleSizeType.Default => CssSizeDefault,
                ThemeToggleSizeType.Medium => CssSizeMedium,
                ThemeToggleSizeType.Large => CssSizeLarge,
                ThemeToggleSizeType.ExtraLarge => CssSizeExtraLarge,
                _ => CssSizeDefault
            };

            var cssBuilder = new CssBuilder(CssBase);

            // Dark mode with Large, ShowTooltip true and Class "x" gives "theme-toggle
            // theme-toggle--dark theme-toggle--lrg theme-toggle--show-tip x".
            cssBuilder.AddClass(themeService!.DarkMode ? CssDark : CssLight);
            // A size value outside the enum passes this check with an empty class, which adds only
            // an extra space.
            if (ButtonSize != ThemeToggleSizeType.Default)
            {
                cssBuilder.AddClass(sizeCss);
            }
            if (ShowTooltip)
            {
                cssBuilder.AddClass(CssShowTip);
            }

            // When Class is null the base returns an empty string, and Build trims the trailing
            // space that this leaves.
            return cssBuilder.AddClass(base.GetComponentCssClass()).Build();
        }

        protected override async Task OnInitializedAsync()
        {
            if (themeService is not null)
            {
                // Subscribing before InitializeAsync means this toggle also receives the event
                // that InitializeAsync raises after it saves the current mode.
                themeService.OnDarkModeStateChanged += OnDarkModeChanged;
                await themeService.InitializeAsync();
            }
            await base.OnInitializedAsync();
        }

        private void OnDarkModeChanged(bool State)
        {
            StateHasChanged();
        }

        /// <summary>
        /// The service outlives this toggle, so the handler goes with it.
        /// </summary>
        public override void Dispose()
        {
            if (themeService is not null)
            {
                themeService.OnDarkModeStateChanged -= OnDarkModeChanged;
            }
            base.Dispose();
        }

        private void ToggleTheme()
        {
            // DarkMode holds the new value before the setter returns, because the service sets its
            // field before awaiting the save; the save and the event then continue in the
            // background.
            themeService!.DarkMode = !themeService.DarkMode;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "button");
            // Attributes are spread first, so the explicit attributes below win over any
            // same-named unmatched ones, such as an aria-label or onclick.
            __builder.AddMultipleAttributes(1, Attributes);
            __builder.AddAttribute(2, "style", Style);

            __builder.AddAttribute(3, "class", GetComponentCssClass());
            __builder.AddAttribute(4, "aria-label", GetToolTip());
            __builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) => ToggleTheme()));
            __builder.AddAttribute(6, "b-osanymevc9");
            __builder.AddMarkupContent(7, "<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 472.39 472.39\" b-osanymevc9><g class=\"theme-toggle__sun\" b-osanymevc9><path d=\"M403.21,167V69.18H305.38L236.2,0,167,69.18H69.18V167L0,236.2l69.18,69.18v97.83H167l69.18,69.18,69.18-69.18h97.83V305.38l69.18-69.18Zm-167,198.17a129,129,0,1,1,129-129A129,129,0,0,1,236.2,365.19Z\" b-osanymevc9></path></g>\n        <g class=\"theme-toggle__circle\" b-osanymevc9><circle cx=\"236.2\" cy=\"236.2\" r=\"103.78\" b-osanymevc9></circle></g></svg>");
            __builder.CloseElement();
        }
    }
}
