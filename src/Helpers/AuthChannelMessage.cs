using System;

namespace zalrorel.product.ui.shared.Helpers;

/// <summary>
/// This record is used to broadcast messages across the application instances.
/// The client can broadcast a login or a logout event so that every open browser
/// tab running this web application can monitor for them and automatically take
/// an action based on the event.
/// <para>
/// <list type="table">
/// <listheader>
/// <term>Method</term>
/// <description>What does it help to indentify?</description>
/// </listheader>
/// <item>
/// <term>
/// MessageType
/// </term>
/// <description>
/// The broadcaster sets this to a valid entry in the AuthChannelMessageType
/// enum. Other applications will know how to act based on this property.
/// </description>
/// </item>
/// <item>
/// <term>
/// CallerId
/// </term>
/// <description>
/// If the event is triggered from a user event - like clicking a log in or
/// log out button - then you can check this value to know whether the event
/// originated by responding to a user's action. This is helpful in distributed
/// applications where one app might initiate a log in or log out event, but
/// which does not own the authzChannel. In that case, the app cannot assume that
/// subscribed apps can invoke state changes.
/// </description>
/// </item>
/// </list>
/// </para>
/// </summary>
public record AuthChannelMessage
{
    /// <summary>
    /// Tabs receiving this message decide what to do from this value, so a broadcaster must set it
    /// to a defined AuthChannelMessageType entry.
    /// </summary>
    public AuthChannelMessageType MessageType { get; set; }
    /// <summary>
    /// Null means no caller identified itself; a value lets a listening tab tell whether the event
    /// came from a specific user action before it changes its own state.
    /// </summary>
    public Guid? CallerId { get; set; }
}
