using System.Collections.Generic;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Queues one event; the batch sender and hosted service deliver it later.
    /// </summary>
    public interface IAmplitudeProducer
    {
        void SendMessage(string eventType, IReadOnlyDictionary<string, object> eventProperties);
    }
}
