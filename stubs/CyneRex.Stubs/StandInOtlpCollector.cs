// Stand-in for an OTLP collector: accepts POST /v1/metrics (HTTP/protobuf) and reports what it
// received: the Authorization header and the metric names in the protobuf body, read with a minimal
// wire-format reader of its own.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CyneRex.Stubs
{
    public sealed record MetricsExport(string Authorization, IReadOnlyList<string> MetricNames);

    public sealed class StandInOtlpCollector : StandInServer
    {
        public StandInOtlpCollector(int port) : base(port) { }

        public ConcurrentQueue<MetricsExport> Exports { get; } = new();

        protected override (int, string, byte[]) Answer(Received request)
        {
            if (request.Method != "POST" || request.Path != "/v1/metrics")
                return (404, "text/plain", []);
            // ExportMetricsServiceRequest.resource_metrics (1) / ResourceMetrics.scope_metrics (2) /
            // ScopeMetrics.metrics (2) / Metric.name (1).
            var names = Fields(request.Body, 1).SelectMany(r => Fields(r, 2)).SelectMany(s => Fields(s, 2))
                .SelectMany(m => Fields(m, 1)).Select(Encoding.UTF8.GetString).ToList();
            Exports.Enqueue(new MetricsExport(request.Headers["Authorization"], names));
            return (200, "application/x-protobuf", []);
        }

        // The length-delimited values of one field number; other wire types are skipped.
        private static List<byte[]> Fields(byte[] message, int field)
        {
            var found = new List<byte[]>();
            for (var i = 0; i < message.Length;)
            {
                var tag = Varint(message, ref i);
                switch (tag & 7)
                {
                    case 0: Varint(message, ref i); break;
                    case 1: i += 8; break;
                    case 5: i += 4; break;
                    case 2:
                        var length = (int)Varint(message, ref i);
                        if ((int)(tag >> 3) == field)
                            found.Add(message[i..(i + length)]);
                        i += length;
                        break;
                    default: return found;
                }
            }
            return found;
        }

        private static ulong Varint(byte[] message, ref int i)
        {
            ulong value = 0;
            for (var shift = 0; ; shift += 7)
            {
                var b = message[i++];
                value |= (ulong)(b & 0x7F) << shift;
                if (b < 0x80)
                    return value;
            }
        }
    }
}
