namespace zalrorel.product.ui.shared.zalrorelUI.Login;

/// <summary>
/// Names the Login resource set (Login.resx beside it) for IStringLocalizer&lt;Login&gt;.
/// </summary>
public class Login
{
}
