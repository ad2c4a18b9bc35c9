using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// Adds the access proxy's service-token headers from the environment, each only when set.
    /// </summary>
    internal sealed class CfAccessMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// The environment is read on every request, so a changed variable applies to the next
        /// call. Headers.Add appends, so a header already present gets a second value.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var clientId = Environment.GetEnvironmentVariable("CF_ACCESS_CLIENT_ID");
            var clientSecret = Environment.GetEnvironmentVariable("CF_ACCESS_CLIENT_SECRET");
            if (clientId != null)
                request.Headers.Add("CF-Access-Client-Id", clientId);
            if (clientSecret != null)
                request.Headers.Add("CF-Access-Client-Secret", clientSecret);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
