/*
 * Lists toggle sizes, from Default (0) up to ExtraLarge (3).
 */
using Microsoft.AspNetCore.Components;

namespace zalrorel.product.ui.shared.Theme;

public enum ThemeToggleSizeType
{
    Default,
    Medium,
    Large,
    ExtraLarge
}
