namespace zalrorel.product.shared.Services;

/// <summary>
/// Reads from the backend-for-frontend; the uri is relative to the host's base address.
/// </summary>
public interface IBffApiService
{
    Task<T?> GetAsync<T>(string uri);
}
