/*
 * Lists typography styles: one display style, six heading sizes from XL to XXS, and four body
 * sizes, each in emphasis, italic or default.
 */
namespace zalrorel.product.ui.shared.zalrorelUI;

public enum ZalrorelTypographyStyles
{
    DisplayDefault,

    HeadingsDefaultXL,
    HeadingsDefaultL,
    HeadingsDefaultM,
    HeadingsDefaultS,
    HeadingsDefaultXS,
    HeadingsDefaultXXS,

    BodyLargeEmphasis,
    BodyLargeItalic,
    BodyLargeDefault,

    BodyMediumEmphasis,
    BodyMediumItalic,
    BodyMediumDefault,

    BodySmallEmphasis,
    BodySmallItalic,
    BodySmallDefault,

    BodyXSmallEmphasis,
    BodyXSmallItalic,
    BodyXSmallDefault,
}
