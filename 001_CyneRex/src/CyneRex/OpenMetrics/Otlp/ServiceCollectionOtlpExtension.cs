using System;
using Microsoft.Extensions.DependencyInjection;
using OpenMetrics.Meters;
using OpenTelemetry.Exporter;
using OpenTelemetry.Metrics;
using OpenTelemetry.Trace;

namespace CyneRex.OpenMetrics.Otlp
{
    public static class ServiceCollectionOtlpExtension
    {
        /// <summary>
        /// The URL delegate is invoked when the metrics provider is built, not at registration.
        /// </summary>
        public static IServiceCollection AddOtlpMetrics(this IServiceCollection services, 
            Func<string> url, Action<MeterProviderBuilder> configure)
        {
            services.AddOpenTelemetry().WithMetrics(builder => 
            {
                builder
                    .AddOtlpExporter((otlpOptions, readerOptions) =>
                    {
                        // HTTP/protobuf export, so the endpoint must be the full metrics path.
                        otlpOptions.Protocol = OtlpExportProtocol.HttpProtobuf;
                        otlpOptions.Endpoint = new Uri(url?.Invoke());
                    })
                    .AddDiagnosticsHardwareInfoMetrics()
                    .AddDiagnosticsSoftwareMetrics();
                
                // Caller configuration runs last and can add meters or readers on top of the
                // defaults.
                configure(builder);
            });
            return services;
        }
    }
}
