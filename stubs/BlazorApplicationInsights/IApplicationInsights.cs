// Stand-in for BlazorApplicationInsights.IApplicationInsights (the package is not served here):
// only the two members the library calls.
namespace BlazorApplicationInsights;

public interface IApplicationInsights
{
    Task SetAuthenticatedUserContext(string authenticatedUserId);

    Task ClearAuthenticatedUserContext();
}
