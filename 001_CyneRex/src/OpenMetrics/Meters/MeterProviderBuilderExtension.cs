using OpenTelemetry.Metrics;

namespace OpenMetrics.Meters
{
    /// <summary>
    /// Registers the meters by name, so a meter with a different name is not collected by the
    /// provider.
    /// </summary>
    public static class MeterProviderBuilderExtension
    {
        /// <summary>
        /// Adds only the meter name; the meter itself is DiagnosticsHardwareMetrics.Meter.
        /// </summary>
        public static MeterProviderBuilder AddDiagnosticsHardwareInfoMetrics(this MeterProviderBuilder @this) => 
            @this.AddMeter(DiagnosticsHardwareMetrics.Meter.Name);

        public static MeterProviderBuilder AddDiagnosticsSoftwareMetrics(this MeterProviderBuilder @this) =>
            @this.AddMeter(DiagnosticsSoftwareMetrics.Meter.Name);
    }
}
