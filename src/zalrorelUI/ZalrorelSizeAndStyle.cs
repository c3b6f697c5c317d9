/*
 * Declares shared scales for size, from XSmall to XXLarge, and shade, from Lightest to Darkest,
 * plus a style list starting at Default.
 */
namespace zalrorel.product.ui.shared.zalrorelUI;

public enum ZalrorelSizes
{
    XSmall,
    Small,
    Medium,
    Large,
    XLarge,
    XXLarge,
}

public enum ZalrorelStyles
{
    Default,
    Primary,
    Secondary,
    Light,
    Base,
    Dark,
    Success,
    Danger,
    Warning,
    Info,
    Intermediate
}

public enum ZalrorelShade
{
    Lightest,
    Lighter,
    Light,
    Default,
    Dark,
    Darker,
    Darkest,
}
