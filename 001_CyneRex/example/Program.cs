// Drives the 001 jobs against the stand-ins in stubs/CyneRex.Stubs: a token (C2), a metrics export
// through the authenticated client (C1, C3), the user id (C4), and the analytics registration (C5).
// Usage: dotnet run --project 001_CyneRex/example -- [login] [passwordHash]
using System;
using System.Diagnostics.Metrics;
using System.IdentityModel.Tokens.Jwt;
using CyneRex.OpenMetrics.Amplitude;
using CyneRex.OpenMetrics.Autorization;
using CyneRex.OpenMetrics.Metrics;
using CyneRex.OpenMetrics.Otlp;
using CyneRex.Stubs;
using Microsoft.Extensions.DependencyInjection;
using OpenMetrics.Metrics;
using OpenTelemetry.Metrics;

var login = args.Length > 0 ? args[0] : "demo.user";
var passwordHash = args.Length > 1 ? args[1] : "0123456789abcdef";

using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromMinutes(10));
using var collector = new StandInOtlpCollector(StandInServer.FreePort());
using var meter = new Meter("Example.Meter");
Console.WriteLine($"stand-in identity provider {idp.Address}, stand-in collector {collector.Address}");

using var services = new ServiceCollection()
    .Configure<CredentialsOptions>(o => { o.LoginOverride = login; o.PasswordHashOverride = passwordHash; })
    .AddOAuth(() => idp.Address.ToString())
    .AddOtlpAuth()
    .AddMetricsStaticInfo()
    .AddOtlpMetrics(() => collector.Address + "v1/metrics", builder => builder.AddMeter(meter.Name))
    .BuildServiceProvider();

var token = new JwtSecurityToken(await services.GetRequiredService<ITokenGenerator>().GetToken());
Console.WriteLine($"token: subject {token.Subject}, scope {token.Payload["scope"]}, expires {token.ValidTo:u}");
Console.WriteLine($"user id: {services.GetRequiredService<IMetricsStaticInfo>().UserId ?? "(none: no sign-in store here)"}");

var provider = services.GetRequiredService<MeterProvider>();
meter.CreateCounter<long>("example.actions").Add(3);
provider.ForceFlush();
foreach (var export in collector.Exports)
    Console.WriteLine($"collector got: metrics [{string.Join(", ", export.MetricNames)}], Authorization {export.Authorization?[..27]}..." +
        $" (the bearer token above: {export.Authorization == "Bearer " + token.RawData})");

try
{
    new ServiceCollection().UseAmplitudeMetricsServices();
}
catch (Exception e)
{
    Console.WriteLine($"UseAmplitudeMetricsServices: {e.GetType().Name}: {e.Message}");
}
