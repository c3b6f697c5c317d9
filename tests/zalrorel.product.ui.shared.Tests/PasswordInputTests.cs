/*
 * Checks that SetError shows a non-empty message in .password-error, and that an empty message
 * removes the element and clears showError.
 */
using zalrorel.product.ui.shared.zalrorelUI.Login;

namespace zalrorel.product.ui.shared.Tests;

public class PasswordInputTests : LibraryTestContext
{
    [Fact]
    public void SetError_shows_the_message_and_an_empty_one_hides_it()
    {
        var cut = Render<PasswordInput>();

        // Called through InvokeAsync so that the change runs on the renderer's dispatcher.
        cut.InvokeAsync(() => cut.Instance.SetError("Too short"));
        Assert.Equal("Too short", cut.Find(".password-error").TextContent);
        Assert.True(cut.Instance.showError);

        cut.InvokeAsync(() => cut.Instance.SetError(string.Empty));
        Assert.Empty(cut.FindAll(".password-error"));
        Assert.False(cut.Instance.showError);
    }
}
