using System;
using Microsoft.Extensions.DependencyInjection;

namespace CyneRex.OpenMetrics.Autorization
{
    public static class ServiceCollectionAuthExtension
    {
        /// <summary>
        /// The URL delegate is invoked once, at registration; a null delegate or a null result
        /// makes the Uri constructor throw.
        /// </summary>
        public static IServiceCollection AddOAuth(this IServiceCollection services, Func<string> url)
        {
             services.AddSingleton<IUriResolver, UriResolver>();
             services.AddTransient<CfAccessMessageHandler>();
             var idpOptions = new IdPOptions();
             idpOptions.SetUri(new Uri(url?.Invoke()));
             services.AddIdPTokenGetter(idpOptions, 
                 httpClientBuilderOptions: cfProxyClientBuilder =>
                 {
                     // Attaches the access handler to every request on the identity-provider
                     // client.
                     cfProxyClientBuilder.AddHttpMessageHandler<CfAccessMessageHandler>();
                 }
            );

            // Needed by TokenGenerator, which is a singleton.
            services.AddMemoryCache();
            services.AddSingleton<ITokenGenerator, TokenGenerator>();
            return services;
        }

        public static IServiceCollection AddOtlpAuth(this IServiceCollection services)
        {
            services.AddTransient<OtlpMessageHandler>();
            
            // Named client "otlpClient"; OtlpMessageHandler runs on every request made through it.
            services.AddHttpClient("otlpClient").AddHttpMessageHandler<OtlpMessageHandler>();
            services.AddOptions<OpenTelemetry.Exporter.OtlpExporterOptions>().Configure<System.Net.Http.IHttpClientFactory>((otlp, factory) => otlp.HttpClientFactory = () => factory.CreateClient("otlpClient"));
            return services;
        }
    }
}
