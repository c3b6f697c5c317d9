using zalrorel.product.shared.Contracts.Support.V1.Models;

namespace zalrorel.product.shared.Contracts.Support.V1;

public static class Data
{
    /// <summary>
    /// NorId starts at 1, since 0 is the dropdown's empty value.
    /// </summary>
    public static readonly IReadOnlyList<GivaCategory> GivaCategories =
    [
        new("Access", 1),
        new("Data", 2),
        new("Reports", 3),
        new("Other", 4),
    ];
}
