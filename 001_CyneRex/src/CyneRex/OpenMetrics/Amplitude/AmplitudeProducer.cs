using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// One queued event with the static info it was sent with.
    /// </summary>
    internal sealed record AmplitudeEvent(string EventType, IReadOnlyDictionary<string, object> EventProperties, long Time,
        string UserId, string AppVersion, string Platform, string OsName, string OsVersion, string Language,
        IReadOnlyDictionary<string, string> UserProperties);

    /// <summary>
    /// This only enqueues; AmplitudeBatchSender sends. SendMessage therefore never waits on the
    /// network.
    /// </summary>
    internal sealed class AmplitudeProducer : IAmplitudeProducer
    {
        private readonly AmplitudeStaticInfo _info;

        public AmplitudeProducer(AmplitudeStaticInfo info) => _info = info;

        /// <summary>
        /// Read by AmplitudeBatchSender.
        /// </summary>
        internal ConcurrentQueue<AmplitudeEvent> Queue { get; } = new();

        /// <summary>
        /// Time is Unix milliseconds taken at enqueue, not at send. eventProperties is kept as
        /// passed, so changing it before the batch goes out changes what is sent.
        /// </summary>
        public void SendMessage(string eventType, IReadOnlyDictionary<string, object> eventProperties) =>
            Queue.Enqueue(new AmplitudeEvent(eventType, eventProperties, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                _info.UserId, _info.AppVersion, _info.Platform, _info.OsName, _info.OsVersion, _info.Language,
                new Dictionary<string, string>
                {
                    ["product_id"] = _info.ProductId,
                    ["product_name"] = _info.ProductName,
                    ["product_locale"] = _info.ProductLocale,
                }));
    }
}
