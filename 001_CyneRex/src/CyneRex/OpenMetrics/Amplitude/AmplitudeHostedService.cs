using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Every poll interval, sends a batch once a full batch waits or the batch interval has passed;
    /// sends what is left on stop.
    /// </summary>
    internal sealed class AmplitudeHostedService : BackgroundService
    {
        private readonly AmplitudeBatchSender _sender;
        private readonly AmplitudeHostedServiceOptions _options;

        public AmplitudeHostedService(AmplitudeBatchSender sender, IOptions<AmplitudeHostedServiceOptions> options)
        {
            _sender = sender;
            _options = options.Value;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            using var timer = new PeriodicTimer(_options.PollInterval);
            var lastSent = DateTime.UtcNow;
            while (await timer.WaitForNextTickAsync(stoppingToken))
            {
                // A partial batch waits until BatchInterval has passed since the last send.
                // lastSent starts at startup, so even the first partial batch waits a full
                // interval.
                if (_sender.Pending < _options.BatchSize && DateTime.UtcNow - lastSent < _options.BatchInterval)
                    continue;
                await _sender.SendBatch(_options.BatchSize, stoppingToken);
                lastSent = DateTime.UtcNow;
            }
        }

        public override async Task StopAsync(CancellationToken cancellationToken)
        {
            // This stops the tick loop before draining, so the drain below never overlaps a send
            // started by a tick.
            await base.StopAsync(cancellationToken);
            // The rest is sent in chunks of at most BatchSize, and the loop ends only when Pending
            // reaches zero.
            while (_sender.Pending > 0)
                await _sender.SendBatch(_options.BatchSize, cancellationToken);
        }
    }
}
