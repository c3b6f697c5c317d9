using System.Net.Http.Json;

namespace zalrorel.product.shared.Services;

/// <summary>
/// JSON GET over the host's HttpClient. A failed status throws, so an effect's OnException
/// shows it.
/// </summary>
public class BffApiService(HttpClient httpClient) : IBffApiService
{
    public Task<T?> GetAsync<T>(string uri)
        => httpClient.GetFromJsonAsync<T>(uri);
}
