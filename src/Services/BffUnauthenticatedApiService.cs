using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.WebAssembly.Http;

namespace zalrorel.product.ui.shared.Services
{
    /// <summary>
    /// Posts JSON to the backend-for-frontend for pages used before sign-in, so the browser sends
    /// no credentials with it. A request that fails gives no response (null), as its callers expect.
    /// </summary>
    public class BffUnauthenticatedApiService(HttpClient httpClient)
    {
        public async Task<HttpResponseMessage?> PostAsync<T>(string uri, T body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, uri) { Content = JsonContent.Create(body) };
            request.SetBrowserRequestCredentials(BrowserRequestCredentials.Omit);
            try
            {
                return await httpClient.SendAsync(request);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }
    }
}
