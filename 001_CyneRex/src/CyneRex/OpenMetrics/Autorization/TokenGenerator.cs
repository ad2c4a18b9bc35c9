using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// Gives the cached raw token until it expires, then asks the scoped IJwtTokenRequester again.
    /// </summary>
    internal sealed class TokenGenerator : ITokenGenerator
    {
        private const string CacheKey = "CyneRex.OpenMetrics.AccessToken";
        /// <summary>
        /// One client id and scope serve both grant types.
        /// </summary>
        private static readonly TokenRequestSettings Settings = new("CyneRex", "metrics");
        private readonly IMemoryCache _cache;
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly IOptions<CredentialsOptions> _credentials;

        public TokenGenerator(IMemoryCache cache, IServiceScopeFactory scopeFactory, IOptions<CredentialsOptions> credentials)
        {
            _cache = cache;
            _scopeFactory = scopeFactory;
            _credentials = credentials;
        }

        public async Task<string> GetToken()
        {
            // A hit returns the raw token until ValidTo. Two concurrent misses each request a
            // token, and the last Set wins.
            if (_cache.TryGetValue(CacheKey, out string token))
                return token;

            // A new scope per miss lets this long-lived object use a scoped IJwtTokenRequester.
            using var scope = _scopeFactory.CreateScope();
            var requester = scope.ServiceProvider.GetRequiredService<IJwtTokenRequester>();
            var credentials = _credentials.Value;
            // The password grant is used only when both overrides are non-null. One alone falls
            // back to client credentials.
            var jwt = credentials.LoginOverride != null && credentials.PasswordHashOverride != null
                ? await requester.RequestTokenWithCredentials(Settings, credentials.LoginOverride, credentials.PasswordHashOverride, Settings.Scope, CancellationToken.None)
                : await requester.RequestToken(Settings, CancellationToken.None);
            // ValidTo is UTC, hence the zero offset. The entry expires exactly when the token
            // does.
            return _cache.Set(CacheKey, jwt.RawData, new DateTimeOffset(jwt.ValidTo, TimeSpan.Zero));
        }
    }
}
