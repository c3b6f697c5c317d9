/*
 * Holds a single area identifier string, which defaults to empty rather than null.
 */
namespace zalrorel.product.ui.shared.Services
{
    public class ChangeArea
    {
        public string NewAreaNorId { get; set; } = string.Empty;
    }
}
