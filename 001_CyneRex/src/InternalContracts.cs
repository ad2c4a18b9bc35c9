using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Diagnostics.HealthChecks;

internal interface IUriResolver
{
    Uri Get(UriKey key);
}

internal interface IPrincipalMapper
{
    PrincipalInfo MapPrincipal(ClaimsPrincipal principal);
}

internal interface IStringTransformer
{
    string Transform(string value);
}

internal interface ISessionState
{
    string GetUserId();
    long GetTimestamp();
    IReadOnlyDictionary<string, object> GetProperties();
    void SetProperties(IReadOnlyDictionary<string, object> properties);
}

/// <summary>
/// The new GetValue hides the object-typed IFlaggedValue.GetValue with a typed version.
/// </summary>
internal interface IValueSource<T> : IFlaggedValue, IResettable
{
    new T GetValue();
}

/// <summary>
/// Three overloads: a prebuilt request, settings alone, or settings with explicit login, password
/// hash and scope.
/// </summary>
internal interface IJwtTokenRequester
{
    Task<JwtSecurityToken> RequestToken(TokenRequest request, CancellationToken cancellationToken);
    Task<JwtSecurityToken> RequestToken(TokenRequestSettings settings, CancellationToken cancellationToken);
    Task<JwtSecurityToken> RequestTokenWithCredentials(TokenRequestSettings settings, string login, string passwordHash, string scope, CancellationToken cancellationToken);
}

internal interface IHealthReportProcessor
{
    HealthReport Process(HealthReport report);
}

internal interface IHeaderProvider
{
    IReadOnlyDictionary<string, string> Get();
}

internal interface IValueSequence<T> : IStateContainer
{
    IValueSource<T> GetEnumerator();
}

internal interface IPairProvider
{
    (string, string) Get();
}

internal interface ITimestampProvider
{
    DateTimeOffset GetCurrentTime();
}

/// <summary>
/// GetValue's result is meaningful only when IsEnabled returns true.
/// </summary>
internal interface IFlaggedValue
{
    bool IsEnabled();
    object GetValue();
    void Reset();
}

internal interface IResettable
{
    void Release();
}

internal interface IStateContainer
{
    IFlaggedValue GetValueSource();
}

/// <summary>
/// The identity provider's endpoints that IUriResolver knows.
/// </summary>
internal enum UriKey
{
    Token,
}

internal sealed class PrincipalInfo
{
}

/// <summary>
/// The form fields of one OAuth2 token request.
/// </summary>
internal sealed record TokenRequest(IReadOnlyDictionary<string, string> Form);

internal sealed record TokenRequestSettings(string ClientId, string Scope);
