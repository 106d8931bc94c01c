/*
 * Registers GeoPfApiService with scoped lifetime, so the address inputs in one DI scope share one
 * instance; returns the collection for chaining.
 */
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;
using Microsoft.Extensions.DependencyInjection;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Extensions;

public static class ServiceCollectionExtension
{
    public static IServiceCollection RegisterBlazorComponentsFluentUiService(this IServiceCollection services)
    {
        services.AddScoped<GeoPfApiService>();
        return services;
    }
}
