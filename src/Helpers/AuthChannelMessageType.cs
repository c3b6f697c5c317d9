/*
 * Lists two message kinds, Login (0) and Logout (1).
 */
using System.Text.Json.Serialization;

namespace zalrorel.product.ui.shared.Helpers;

public enum AuthChannelMessageType
{
    Login,
    Logout
}
