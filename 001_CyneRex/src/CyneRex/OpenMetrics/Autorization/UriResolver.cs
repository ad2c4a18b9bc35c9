using System;

namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// Relative endpoints, resolved by HttpClient against the "cfProxyClient" base address.
    /// </summary>
    internal sealed class UriResolver : IUriResolver
    {
        public Uri Get(UriKey key) => key switch
        {
            UriKey.Token => new Uri("connect/token", UriKind.Relative),
            _ => throw new ArgumentOutOfRangeException(nameof(key)),
        };
    }
}
