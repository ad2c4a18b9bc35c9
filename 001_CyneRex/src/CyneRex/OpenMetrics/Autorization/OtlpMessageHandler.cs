using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// Sets the bearer token on every request; the OTLP exporter sends synchronously, so Send too.
    /// </summary>
    internal sealed class OtlpMessageHandler : DelegatingHandler
    {
        private readonly ITokenGenerator _tokenGenerator;

        public OtlpMessageHandler(ITokenGenerator tokenGenerator) => _tokenGenerator = tokenGenerator;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await _tokenGenerator.GetToken());
            return await base.SendAsync(request, cancellationToken);
        }

        /// <summary>
        /// The OTLP exporter calls this synchronous path, so it blocks on GetToken until the token,
        /// or its exception, arrives.
        /// </summary>
        protected override HttpResponseMessage Send(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _tokenGenerator.GetToken().GetAwaiter().GetResult());
            return base.Send(request, cancellationToken);
        }
    }
}
