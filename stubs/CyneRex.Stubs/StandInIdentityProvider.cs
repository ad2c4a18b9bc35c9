// Stand-in for the identity provider behind AddOAuth: answers POST /connect/token with a signed JWT
// (subject = the login sent as "username", or the "client_id" of a "client_credentials" request;
// claim "scope" = the scope sent; expiry = now + lifetime) and 400 to a request that lacks either.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Web;
using Microsoft.IdentityModel.Tokens;

namespace CyneRex.Stubs
{
    public sealed class StandInIdentityProvider : StandInServer
    {
        private readonly SigningCredentials _signing = new(new SymmetricSecurityKey(RandomNumberGenerator.GetBytes(32)), SecurityAlgorithms.HmacSha256);
        private readonly TimeSpan _lifetime;

        public StandInIdentityProvider(int port, TimeSpan lifetime) : base(port) => _lifetime = lifetime;

        protected override (int, string, byte[]) Answer(Received request)
        {
            var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(request.Body));
            var subject = form["grant_type"] == "client_credentials" ? form["client_id"] : form["username"];
            var scope = form["scope"];
            if (request.Path != "/connect/token" || string.IsNullOrEmpty(subject) || string.IsNullOrEmpty(scope))
                return (400, "application/json", Encoding.UTF8.GetBytes("{\"error\":\"invalid_request\"}"));
            var token = new JwtSecurityToken("stand-in", null, [new Claim("sub", subject), new Claim("scope", scope)],
                null, DateTime.UtcNow + _lifetime, _signing);
            var answer = new { access_token = new JwtSecurityTokenHandler().WriteToken(token), token_type = "Bearer", expires_in = (int)_lifetime.TotalSeconds };
            return (200, "application/json", JsonSerializer.SerializeToUtf8Bytes(answer));
        }
    }
}
