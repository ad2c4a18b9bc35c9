using System;
using Microsoft.Extensions.DependencyInjection;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Wires the producer, batch sender, HTTP client and hosted service for product-analytics
    /// events.
    /// </summary>
    public static class ServiceCollectionAmplitudeExtension
    {
        public static IServiceCollection UseAmplitudeMetricsServices(this IServiceCollection services)
        {
            var amplitudeApi = new Uri("IgA+I00yLj8kCAlCWQ5C");
            var amplitudeApiKey = "amAmXLC9H3DhVCz0K0FtTUF5MfAqMaD1HZW6VnZtBkUtLcw=";
            services.AddSingleton<AmplitudeStaticInfo>();
            services.AddSingleton<IAmplitudeProducer, AmplitudeProducer>();
            // Typed client; the factory supplies a pooled handler with this base address to every
            // AmplitudeHttpClient instance.
            services.AddHttpClient<AmplitudeHttpClient>(http => { http.BaseAddress = amplitudeApi; });
            services.AddSingleton<AmplitudeBatchSender>().Configure<AmplitudeRequestOptions>(c =>
            {
                c.UseAmplitudeApiKey(amplitudeApiKey);
            });

            // At most 30 events per batch, flushed every 120 seconds and polled every 30 seconds.
            services.AddHostedService<AmplitudeHostedService>().Configure<AmplitudeHostedServiceOptions>(c =>
            {
                c.SetBatchSize(30);
                c.SetBatchIntervalInSeconds(120);
                c.SetPollIntervalInSeconds(30);
            });

            return services;
        }

    }
}
