/*
 * Registers the theme service with dependency injection, so anything requesting IThemeService
 * receives a ThemeService.
 */
using Microsoft.Extensions.DependencyInjection;
using zalrorel.product.ui.shared.Theme.Services;

namespace zalrorel.product.ui.shared.Configuration;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddThemeService(
        this IServiceCollection services
    ) 
    {
        // Scoped lifetime gives one ThemeService per DI scope.
        services.AddScoped
        <
            IThemeService,
            ThemeService
        >
        (
        );

        return services;
    }
}
