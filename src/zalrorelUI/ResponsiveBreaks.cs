/*
 * Supplies CSS media query strings for the size breakpoints. Up queries start at a breakpoint, and
 * Down queries stop 0.02px below the next one, so a Down query and the following Up query never
 * both match.
 */
namespace zalrorel.product.ui.shared.zalrorelUI;

public static class ResponsiveBreaks
{
    public const string XSmallUp = "(min-width: 576px)";
    public const string SmallUp = "(min-width: 768px)";
    public const string MediumUp = "(min-width: 1024px)";
    public const string LargeUp = "(min-width: 1280px)";
    public const string XLargeUp = "(min-width: 1920px)";
    public const string XXLargeUp = "(min-width: 2560px)";

    public const string XSmallDown = "(max-width: 767.98px)";
    public const string SmallDown = "(max-width: 1023.98px)";
    public const string MediumDown = "(max-width: 1279.98px)";
    public const string LargeDown = "(max-width: 1919.98px)";
    public const string XLargeDown = "(max-width: 2559.98px)";

    public static string OnlyXSmall => Between(XSmallDown, XSmallUp);

    public static string OnlySmall => Between(SmallDown, SmallUp);

    public static string OnlyMedium => Between(MediumDown, MediumUp);

    public static string OnlyLarge => Between(LargeDown, LargeUp);

    public static string OnlyXLarge => Between(XLargeDown, XLargeUp);

    /// <summary>
    /// Arguments are joined with "and", so OnlySmall is "(max-width: 1023.98px) and (min-width:
    /// 768px)", which matches widths from 768 to 1023.98 pixels.
    /// </summary>
    public static string Between(string max, string min) => $"{max} and {min}";
}
