using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// OAuth2 token requests posted as forms; the answer's access_token is read, not validated.
    /// </summary>
    internal sealed class IdPTokenGetter : IJwtTokenRequester
    {
        private readonly HttpClient _client;
        private readonly IUriResolver _uriResolver;

        public IdPTokenGetter(HttpClient client, IUriResolver uriResolver)
        {
            _client = client;
            _uriResolver = uriResolver;
        }

        public async Task<JwtSecurityToken> RequestToken(TokenRequest request, CancellationToken cancellationToken)
        {
            // The token URI is resolved on each request, not once at construction.
            using var response = await _client.PostAsync(_uriResolver.Get(UriKey.Token), new FormUrlEncodedContent(request.Form), cancellationToken);
            // A refusal throws HttpRequestException carrying the status code before any parsing,
            // so TokenGenerator caches nothing.
            response.EnsureSuccessStatusCode();
            using var answer = JsonDocument.Parse(await response.Content.ReadAsStringAsync(cancellationToken));
            // A missing access_token throws KeyNotFoundException. The string is only parsed into a
            // JwtSecurityToken; no signature or issuer is checked.
            return new JwtSecurityToken(answer.RootElement.GetProperty("access_token").GetString());
        }

        public Task<JwtSecurityToken> RequestToken(TokenRequestSettings settings, CancellationToken cancellationToken) =>
            RequestToken(new TokenRequest(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = settings.ClientId,
                ["scope"] = settings.Scope,
            }), cancellationToken);

        /// <summary>
        /// scope comes from the caller, not from settings. passwordHash goes out as the password
        /// field exactly as given.
        /// </summary>
        public Task<JwtSecurityToken> RequestTokenWithCredentials(TokenRequestSettings settings, string login, string passwordHash, string scope, CancellationToken cancellationToken) =>
            RequestToken(new TokenRequest(new Dictionary<string, string>
            {
                ["grant_type"] = "password",
                ["client_id"] = settings.ClientId,
                ["username"] = login,
                ["password"] = passwordHash,
                ["scope"] = scope,
            }), cancellationToken);
    }
}
