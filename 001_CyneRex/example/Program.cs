// Runs the library against the stand-ins in stubs/CyneRex.Stubs: a token, a metrics export
// through the authenticated client, the user id, and the analytics registration.
// Usage: dotnet run --project 001_CyneRex/example -- [login passwordHash [userId]]
// Without a login and hash the token is the settings-only one; a user id is signed in first.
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

if (args.Length > 2)
    Global.UserAuthInfo.SignIn(args[2]);

using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromMinutes(10));
using var collector = new StandInOtlpCollector(StandInServer.FreePort());
using var meter = new Meter("Example.Meter");
Console.WriteLine($"stand-in identity provider {idp.Address}, stand-in collector {collector.Address}");

var collection = new ServiceCollection();
if (args.Length > 1)
    collection.Configure<CredentialsOptions>(o => { o.LoginOverride = args[0]; o.PasswordHashOverride = args[1]; });
using var serviceProvider = collection
    .AddOAuth(() => idp.Address.ToString())
    .AddOtlpAuth()
    .AddMetricsStaticInfo()
    .AddOtlpMetrics(() => collector.Address + "v1/metrics", builder => builder.AddMeter(meter.Name))
    .BuildServiceProvider();

var token = new JwtSecurityToken(await serviceProvider.GetRequiredService<ITokenGenerator>().GetToken());
Console.WriteLine($"token: subject {token.Subject}, scope {token.Payload["scope"]}, expires {token.ValidTo:u}");
Console.WriteLine($"user id: {serviceProvider.GetRequiredService<IMetricsStaticInfo>().UserId ?? "(none: nobody signed in)"}");

var meterProvider = serviceProvider.GetRequiredService<MeterProvider>();
meter.CreateCounter<long>("example.actions").Add(3);
meterProvider.ForceFlush();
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
