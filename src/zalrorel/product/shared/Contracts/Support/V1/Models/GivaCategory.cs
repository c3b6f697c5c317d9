namespace zalrorel.product.shared.Contracts.Support.V1.Models;

/// <summary>
/// A support category; NorId is what a request carries, Name is also its resource key.
/// </summary>
public record GivaCategory(string Name, int NorId);
