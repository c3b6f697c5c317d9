/*
 * Maps a size enum value to the short suffix used in CSS class names. Any value without its own
 * case, such as a cast integer, yields "md", the same as Medium.
 */
namespace zalrorel.product.ui.shared.zalrorelUI;
public static class ClassConverter
{
    public static string ConvertZalrorelSizesToCSSExt(ZalrorelSizes zalrorelSize)
    {
        switch (zalrorelSize)
        {
            case ZalrorelSizes.XSmall:
                return "xsm";
            case ZalrorelSizes.Small:
                return "sm";
            case ZalrorelSizes.Medium:
                return "md";
            case ZalrorelSizes.Large:
                return "lg";
            case ZalrorelSizes.XLarge:
                return "xl";
            case ZalrorelSizes.XXLarge:
                return "xxl";
            default:
                return "md";
        }
    }

}
