using System;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;

namespace CyneRex.OpenMetrics.Autorization
{
    public static class IdPTokenGetterExtension
    {
        /// <summary>
        /// The named client must match the name used in CreateClient below; renaming one breaks
        /// token requests.
        /// </summary>
        public static IServiceCollection AddIdPTokenGetter(this IServiceCollection services,
            IdPOptions options,
            Action<IHttpClientBuilder>? httpClientBuilderOptions = null)
        {
            var httpClientBuilder = services.AddHttpClient("cfProxyClient", cfProxyClient =>
            {
                cfProxyClient.BaseAddress = options.Uri;
            });
            // Runs before the lifetime is set, so callers add handlers but the lifetime below is
            // applied last.
            httpClientBuilderOptions?.Invoke(httpClientBuilder);
            httpClientBuilder.SetHandlerLifetime(options.handlerLifetime);
            // Scoped, so each scope gets a fresh requester around a factory-created client.
            services.AddScoped<IJwtTokenRequester>(serviceProvider =>
            {
                var client = serviceProvider.GetRequiredService<IHttpClientFactory>().CreateClient("cfProxyClient");

                return new IdPTokenGetter(client,
                    serviceProvider.GetRequiredService<IUriResolver>()
                );
            });

            return services;
        }
    }
}
