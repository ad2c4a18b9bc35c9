using System;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// These values are filled through Configure and stay zero if unset. PeriodicTimer rejects a
    /// zero PollInterval.
    /// </summary>
    internal sealed class AmplitudeHostedServiceOptions
    {
        public int BatchSize { get; private set; }
        public TimeSpan BatchInterval { get; private set; }
        public TimeSpan PollInterval { get; private set; }

        internal void SetBatchSize(int batchSize) => BatchSize = batchSize;
        internal void SetBatchIntervalInSeconds(double seconds) => BatchInterval = TimeSpan.FromSeconds(seconds);
        internal void SetPollIntervalInSeconds(double seconds) => PollInterval = TimeSpan.FromSeconds(seconds);
    }
}
