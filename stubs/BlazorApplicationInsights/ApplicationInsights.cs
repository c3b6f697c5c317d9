// Stand-in for the BlazorApplicationInsights telemetry client: it sends nothing, it keeps the
// current user id and writes each change to the log.
using Microsoft.Extensions.Logging;

namespace BlazorApplicationInsights;

public class ApplicationInsights(ILogger<ApplicationInsights> logger) : IApplicationInsights
{
    public string? AuthenticatedUserId { get; private set; }

    public Task SetAuthenticatedUserContext(string authenticatedUserId)
    {
        AuthenticatedUserId = authenticatedUserId;
        logger.LogInformation("Authenticated user context set to {UserId}", authenticatedUserId);
        return Task.CompletedTask;
    }

    public Task ClearAuthenticatedUserContext()
    {
        logger.LogInformation("Authenticated user context {UserId} cleared", AuthenticatedUserId);
        AuthenticatedUserId = null;
        return Task.CompletedTask;
    }
}
