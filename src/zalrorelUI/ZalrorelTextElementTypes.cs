/*
 * Lists HTML tags span, div and h1, named exactly as the tags.
 */
namespace zalrorel.product.ui.shared.zalrorelUI;

public enum ZalrorelTextElementTypes
{
    span,
    div,
    h1
}
