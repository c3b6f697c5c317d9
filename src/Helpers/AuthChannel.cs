/*
 * Sends a logout notice to the JavaScript function postAuthChannelMessage, tagged with this
 * instance's identifier.
 */
using Microsoft.JSInterop;

namespace zalrorel.product.ui.shared.Helpers;
public static class AuthChannel
{
    /// <summary>
    /// Generated once when the class is first used, then reused as CallerId on every message.
    /// </summary>
    private static readonly Guid windowId = Guid.NewGuid();

    public static async Task SendLogoutMessage(IJSRuntime js)
    {
        await js.InvokeVoidAsync("postAuthChannelMessage", new AuthChannelMessage
        {
            MessageType = AuthChannelMessageType.Logout,
            CallerId = windowId,
        });
    }
}
