namespace zalrorel.product.shared.V1.Enumerations;

/// <summary>
/// Rings from the earliest release to the latest; ShowForReleaseRing compares them by value.
/// </summary>
public enum ReleaseRing
{
    Unspecified,
    Alpha,
    Beta,
    General
}
