/*
 * Declares badge color styles and badge shapes, namely three sizes plus two bullet forms.
 */
using Microsoft.AspNetCore.Components;
using zalrorel.product.ui.shared.Theme.Services;

namespace zalrorel.product.ui.shared.zalrorelUI;

public enum ZalrorelBadgeStyle
{
    Info,
    Neutral,
    Success,
    Warning,
    Danger,
    Primary,
    Secondary,
    Intermediate
}

public enum ZalrorelBadgeType
{
    Small,
    Medium,
    Large,
    Bullet,
    BulletTall
}
