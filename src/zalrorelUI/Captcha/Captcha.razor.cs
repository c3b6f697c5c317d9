using Microsoft.AspNetCore.Components.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI.Captcha;

/// <summary>
///     Google reCAPTCHA widget.
/// </summary>
public class Captcha : ComponentBase, IDisposable
{
    /// <summary>
    ///     Site key of the reCAPTCHA widget.
    /// </summary>
    [Parameter]
    public string SiteKey { get; set; }
    /// <summary>
    ///     JS object that contains access to all the JavaScript functions implemented in this application.
    /// </summary>
    [Inject]
    private IJSRuntime JS { get; set; }
    /// <summary>
    ///     Event callback that will be invoked when captcha gets validated
    /// </summary>
    [Parameter]
    public EventCallback<string> OnCaptchaSuccess { get; set; }
    /// <summary>
    ///  Event callback that will be invoked when captcha expires and requires reload.
    /// </summary>
    [Parameter]
    public EventCallback<string> OnCaptchaExpired { get; set; }
    /// <summary>
    ///     Last response received from the captcha.
    /// </summary>
    public string CaptchaResponse { get; set; }
    private DotNetObjectReference<Captcha>? objectReference;

    /// <summary>
    ///     Reads the current captcha response.
    /// </summary>
    /// <returns></returns>
    public async Task<string> GetResponse()
    {
        // Reads the token straight from the Enterprise widget, so it can differ from
        // CaptchaResponse after an expiry or a new solve.
        return await JS.InvokeAsync<string>("grecaptcha.enterprise.getResponse");
    }

    /// <summary>
    ///     Renders the placeholder element for the widget.
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "g-recaptcha");
        // The fixed id is also passed to the script below, so only one instance can be on a page
        // at a time.
        builder.AddAttribute(2, "id", "googleRecaptcha");
        builder.AddAttribute(3, "data-sitekey", SiteKey);
        builder.AddAttribute(4, "render", "explicit");
        builder.CloseElement();
    }

    /// <summary>
    ///     Initializes the widget after the first render.
    /// </summary>
    /// <param name="firstRender"></param>
    /// <returns></returns>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if(firstRender)
        {
            // Runs only on the first render, because the div must exist in the DOM before the
            // script can attach the widget to it; later renders must not initialise it again.
            objectReference = DotNetObjectReference.Create(this);
            await JS.InvokeVoidAsync("googleRecaptcha", objectReference, "googleRecaptcha", SiteKey);
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    ///     Called from JavaScript when the captcha has been solved.
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    [JSInvokable]
    public async Task CallbackOnSuccess(string response)
    {
        // The token is stored before the parent is notified, so a handler that reads
        // CaptchaResponse sees the new value.
        CaptchaResponse = response;
        await OnCaptchaSuccess.InvokeAsync(CaptchaResponse);
    }

    /// <summary>
    ///     Called from JavaScript when the captcha has expired.
    /// </summary>
    /// <returns></returns>
    [JSInvokable]
    public async Task CallbackOnExpired()
    {
        // CaptchaResponse is left unchanged, so after expiry it still holds the old token until
        // the next solve.
        await OnCaptchaExpired.InvokeAsync();
    }

    /// <summary>
    ///     Releases the reference the widget's callbacks come through.
    /// </summary>
    public void Dispose() => objectReference?.Dispose();
}
