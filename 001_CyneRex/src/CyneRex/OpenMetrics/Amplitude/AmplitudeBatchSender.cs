using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Takes at most one batch from the producer's queue and posts it with the API key.
    /// </summary>
    internal sealed class AmplitudeBatchSender
    {
        private readonly ConcurrentQueue<AmplitudeEvent> _queue;
        private readonly AmplitudeHttpClient _client;
        private readonly AmplitudeRequestOptions _options;

        public AmplitudeBatchSender(IAmplitudeProducer producer, AmplitudeHttpClient client, IOptions<AmplitudeRequestOptions> options)
        {
            // The producer is registered by its interface only.
            _queue = ((AmplitudeProducer)producer).Queue;
            _client = client;
            _options = options.Value;
        }

        public int Pending => _queue.Count;

        public async Task SendBatch(int batchSize, CancellationToken cancellationToken)
        {
            var batch = new List<AmplitudeEvent>();
            while (batch.Count < batchSize && _queue.TryDequeue(out var item))
                batch.Add(item);
            if (batch.Count > 0)
                await _client.Post(_options.ApiKey, batch, cancellationToken);
        }
    }
}
