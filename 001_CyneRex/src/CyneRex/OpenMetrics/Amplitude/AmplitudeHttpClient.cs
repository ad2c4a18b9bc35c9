using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Typed client: posts a batch as JSON to its base address.
    /// </summary>
    internal sealed class AmplitudeHttpClient
    {
        /// <summary>
        /// Snake case gives api_key, events, event_type and event_properties, the names the tests
        /// read back.
        /// </summary>
        private static readonly JsonSerializerOptions Json = new() { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower };
        private readonly HttpClient _http;

        public AmplitudeHttpClient(HttpClient http) => _http = http;

        public async Task Post(string apiKey, IReadOnlyList<AmplitudeEvent> events, CancellationToken cancellationToken)
        {
            // The empty path posts to BaseAddress itself. The response is disposed unread, so a
            // failing status does not throw here.
            using var response = await _http.PostAsJsonAsync("", new { ApiKey = apiKey, Events = events }, Json, cancellationToken);
        }
    }
}
