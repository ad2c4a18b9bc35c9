using Microsoft.Extensions.DependencyInjection;
using OpenMetrics.Metrics;

namespace CyneRex.OpenMetrics.Metrics
{
    public static class ServiceCollectionExtension
    {
        /// <summary>
        /// Singleton, so the registry is read only once per container.
        /// </summary>
        public static IServiceCollection AddMetricsStaticInfo(this IServiceCollection services) => 
            services.AddSingleton<IMetricsStaticInfo, MetricsStaticInfo>();
    }
}
