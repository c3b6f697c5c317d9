namespace zalrorel.product.shared.common;

public static class Password
{
    public const int MinimumLength = 8;

    /// <summary>
    /// At least eight characters, with an upper-case letter, a lower-case letter, a digit and a
    /// character that is none of these. Null or blank is not valid.
    /// </summary>
    public static bool IsValid(string? password)
    {
        if (string.IsNullOrWhiteSpace(password) || password.Length < MinimumLength)
        {
            return false;
        }

        return password.Any(char.IsUpper)
            && password.Any(char.IsLower)
            && password.Any(char.IsDigit)
            && password.Any(c => !char.IsUpper(c) && !char.IsLower(c) && !char.IsDigit(c));
    }
}
