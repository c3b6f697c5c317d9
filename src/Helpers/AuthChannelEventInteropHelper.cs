/*
 * Lets JavaScript deliver auth channel messages to a .NET callback. SetupAuthChannelEventCallback
 * wraps the callback in an AuthChannelEventHelper, passes a DotNetObjectReference to that helper
 * into the JavaScript createAuthChannel function, and returns whatever that call yields. Dispose
 * releases the reference.
 */
using Microsoft.JSInterop;

namespace zalrorel.product.ui.shared.Helpers;

public class AuthChannelEventHelper
{
    private readonly Func<AuthChannelMessage, Task> _callback;

    public AuthChannelEventHelper(Func<AuthChannelMessage, Task> callback)
    {
        _callback = callback;
    }

    [JSInvokable("OnAuthChannelMessageEvent")]
    public Task OnAuthChannelMessageEvent(AuthChannelMessage args)
    {
        // Returns the callback's task, so JavaScript's invocation completes only when the handler
        // does.
        return _callback.Invoke(args);
    }
}

public class AuthChannelEventIneterop : IDisposable 
{
    private readonly IJSRuntime _jsRuntime;

    private DotNetObjectReference<AuthChannelEventHelper>? Reference;

    private bool _disposed;

    public AuthChannelEventIneterop(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public ValueTask<AuthChannelMessage> SetupAuthChannelEventCallback(Func<AuthChannelMessage, Task> callback)
    {
        Reference = DotNetObjectReference.Create(new AuthChannelEventHelper(callback));
        return _jsRuntime.InvokeAsync<AuthChannelMessage>("createAuthChannel", Reference);
    }

    public void Dispose()
    {
        GC.SuppressFinalize(this);
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                // Disposing the reference stops JavaScript from invoking the helper any further.
                Reference?.Dispose();
            }

            _disposed = true;
        }
    }
}
