/*
 * Carries an optional title and message text, and either of them may be left null.
 */
namespace zalrorel.product.ui.shared.Services
{
    public class ErrorModalInfo
    {
        public string? Title { get; set; }
        public string? Message { get; set; }
    }
}
