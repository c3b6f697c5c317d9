/*
 * Declares ten card color styles and six card sizes, XSmall through XXLarge, each numbered from
 * zero by declaration order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using zalrorel.product.ui.shared.Theme.Services;

namespace zalrorel.product.ui.shared.zalrorelUI;

public enum ZalrorelCardStyles
{
    Primary,
    Secondary,
    Light,
    Base,
    Dark,
    Success,
    Intermediate,
    Danger,
    Warning,
    Info
}

public enum ZalrorelCardSizes
{
    XSmall,
    Small,
    Medium,
    Large,
    XLarge,
    XXLarge
}
