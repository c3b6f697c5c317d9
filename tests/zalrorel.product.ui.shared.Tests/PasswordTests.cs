using zalrorel.product.shared.common;

namespace zalrorel.product.ui.shared.Tests;

public class PasswordTests
{
    [Theory]
    [InlineData("Abcdef1!", true)]
    [InlineData("Abcde1!", false)]       // seven characters
    [InlineData("abcdef1!", false)]      // no upper-case letter
    [InlineData("ABCDEF1!", false)]      // no lower-case letter
    [InlineData("Abcdefg!", false)]      // no digit
    [InlineData("Abcdefg1", false)]      // no other character
    [InlineData("          ", false)]
    [InlineData(null, false)]
    public void IsValid_needs_length_and_every_class_of_character(string? password, bool expected)
    {
        Assert.Equal(expected, Password.IsValid(password));
    }
}
