using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using CyneRex.OpenMetrics.Amplitude;
using CyneRex.OpenMetrics.Autorization;
using CyneRex.OpenMetrics.Metrics;
using CyneRex.OpenMetrics.Otlp;
using CyneRex.Stubs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using OpenMetrics.Metrics;
using OpenTelemetry.Metrics;
using Xunit;

namespace CyneRex.Tests
{
    public class CyneRexTests
    {
        [Fact]
        public void HostMetersAreExportedToTheCollector()
        {
            using var collector = new StandInOtlpCollector(StandInServer.FreePort());
            using var meter = new Meter("export.meter");
            using var sp = new ServiceCollection()
                .AddOtlpMetrics(() => collector.Address + "v1/metrics", b => b.AddMeter(meter.Name))
                .BuildServiceProvider();
            var provider = sp.GetRequiredService<MeterProvider>();
            meter.CreateCounter<long>("export.count").Add(1);

            // ForceFlush exports now instead of waiting for the periodic reader.
            Assert.True(provider.ForceFlush());
            Assert.Contains("export.count", collector.Exports.SelectMany(e => e.MetricNames));
        }

        [Fact]
        public async Task TokenComesFromTheIdentityProviderThroughTheAccessHandler()
        {
            // Environment variables are process-wide, so this value stays set for later tests in
            // the same run.
            Environment.SetEnvironmentVariable("CF_ACCESS_CLIENT_ID", "access-id");
            using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromMinutes(5));
            using var sp = Auth(idp, "alice", "hash").BuildServiceProvider();

            var token = new JwtSecurityToken(await sp.GetRequiredService<ITokenGenerator>().GetToken());

            Assert.Equal("alice", token.Subject);
            Assert.True(token.ValidTo > DateTime.UtcNow);
            var sent = Assert.Single(idp.Requests);
            Assert.Equal("access-id", sent.Headers["CF-Access-Client-Id"]);
            // The form carries the hash as given, proving the password grant was chosen.
            Assert.Contains("password=hash", Encoding.UTF8.GetString(sent.Body));
        }

        [Fact]
        public async Task MetricsExportGoesThroughOtlpClientWithTheBearerToken()
        {
            using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromMinutes(5));
            using var collector = new StandInOtlpCollector(StandInServer.FreePort());
            using var meter = new Meter("auth.meter");
            using var sp = Auth(idp, "alice", "hash").AddOtlpAuth()
                .AddOtlpMetrics(() => collector.Address + "v1/metrics", b => b.AddMeter(meter.Name))
                .BuildServiceProvider();
            var provider = sp.GetRequiredService<MeterProvider>();
            meter.CreateCounter<long>("auth.count").Add(1);

            Assert.True(provider.ForceFlush());
            var token = await sp.GetRequiredService<ITokenGenerator>().GetToken();
            Assert.Contains(collector.Exports, e => e.Authorization == "Bearer " + token && e.MetricNames.Contains("auth.count"));
        }

        [Fact]
        public void UserSignedInBeforeTheContainerIsBuiltIsReadOnce()
        {
            // The user signs in before the container is built, and the later sign-in must not
            // reach the singleton.
            Global.UserAuthInfo.SignIn("u-1");
            using var sp = new ServiceCollection().AddMetricsStaticInfo().BuildServiceProvider();
            var info = sp.GetRequiredService<IMetricsStaticInfo>();
            Global.UserAuthInfo.SignIn("u-2");

            Assert.Same(info, sp.GetRequiredService<IMetricsStaticInfo>());
            Assert.Equal("u-1", info.UserId);
        }

        [Fact]
        public async Task QueuedEventIsPostedWithTheApiKeyOnStop()
        {
            using var endpoint = new StandInServer(StandInServer.FreePort());
            // Batch size 30 and one-hour intervals mean only the drain in StopAsync can send.
            var (sp, hosted, producer) = Amplitude(endpoint, 30, 3600, 3600);
            await hosted.StartAsync(default);
            producer.SendMessage("editor.opened", new Dictionary<string, object> { ["tool"] = "editor" });
            // StopAsync drains the queue, so exactly one request reaches the endpoint.
            await hosted.StopAsync(default);
            sp.Dispose();

            var body = JsonDocument.Parse(Assert.Single(endpoint.Requests).Body).RootElement;
            Assert.Equal("test-key", body.GetProperty("api_key").GetString());
            var sent = Assert.Single(body.GetProperty("events").EnumerateArray());
            Assert.Equal("editor.opened", sent.GetProperty("event_type").GetString());
            Assert.Equal("editor", sent.GetProperty("event_properties").GetProperty("tool").GetString());
        }

        [Fact]
        public async Task TokenIsCachedUntilItExpiresAndFetchedAgainAfter()
        {
            using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromSeconds(2));
            using var sp = Auth(idp, "alice", "hash").BuildServiceProvider();
            var generator = sp.GetRequiredService<ITokenGenerator>();

            var first = await generator.GetToken();
            Assert.Equal(first, await generator.GetToken());
            Assert.Single(idp.Requests);

            // Waiting past ValidTo plus 100 ms lets the absolute expiration pass.
            await Task.Delay(new JwtSecurityToken(first).ValidTo - DateTime.UtcNow + TimeSpan.FromMilliseconds(100));
            Assert.NotEqual(first, await generator.GetToken());
            Assert.Equal(2, idp.Requests.Count);
        }

        [Fact]
        public async Task OneOverrideAloneSendsTheSettingsRequestWithoutCredentials()
        {
            using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromMinutes(5));
            // A login without a hash falls back to client credentials.
            using var sp = Auth(idp, "alice", null).BuildServiceProvider();

            var token = new JwtSecurityToken(await sp.GetRequiredService<ITokenGenerator>().GetToken());

            // A client-credentials token carries the client id as its subject.
            Assert.Equal("CyneRex", token.Subject);
            var form = Encoding.UTF8.GetString(Assert.Single(idp.Requests).Body);
            Assert.Contains("grant_type=client_credentials", form);
            Assert.DoesNotContain("username", form);
        }

        [Fact]
        public async Task RefusedTokenRequestThrowsAndIsNotCached()
        {
            using var idp = new StandInIdentityProvider(StandInServer.FreePort(), TimeSpan.FromMinutes(5));
            using var sp = Auth(idp, "", "hash").BuildServiceProvider();
            var generator = sp.GetRequiredService<ITokenGenerator>();

            var refused = await Assert.ThrowsAsync<HttpRequestException>(generator.GetToken);
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            // The second call reaches the provider again, showing the failure was not cached.
            await Assert.ThrowsAsync<HttpRequestException>(generator.GetToken);
            Assert.Equal(2, idp.Requests.Count);
        }

        [Fact]
        public async Task FullBatchIsSentAtThePollAndTheRestWaits()
        {
            using var endpoint = new StandInServer(StandInServer.FreePort());
            // Batch size 2, a 50 ms poll and a one-hour interval: the first tick sends 2 of the 3
            // queued events, and 1 waits.
            var (sp, hosted, producer) = Amplitude(endpoint, 2, 3600, 0.05);
            for (var i = 0; i < 3; i++)
                producer.SendMessage("batch", new Dictionary<string, object>());
            await hosted.StartAsync(default);

            await WaitFor(() => !endpoint.Requests.IsEmpty);
            // 300 ms is about six more polls, long enough for a wrong second send to show.
            await Task.Delay(300);
            Assert.Equal(2, EventCount(Assert.Single(endpoint.Requests)));
            await hosted.StopAsync(default);
            sp.Dispose();
        }

        [Fact]
        public async Task PartialBatchWaitsForTheBatchIntervalAfterTheLastSend()
        {
            using var endpoint = new StandInServer(StandInServer.FreePort());
            // Interval 0.5 s, poll 50 ms: a partial batch goes out at the first tick at least 0.5
            // s after the last send.
            var (sp, hosted, producer) = Amplitude(endpoint, 30, 0.5, 0.05);
            await hosted.StartAsync(default);
            producer.SendMessage("first", new Dictionary<string, object>());
            await WaitFor(() => endpoint.Requests.Count == 1);

            var clock = Stopwatch.StartNew();
            producer.SendMessage("second", new Dictionary<string, object>());
            await WaitFor(() => endpoint.Requests.Count == 2);
            Assert.Equal(2, endpoint.Requests.Count);
            // 0.45 rather than 0.5 leaves slack for the up-to-20 ms WaitFor polling before the
            // clock started.
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(0.45));
            await hosted.StopAsync(default);
            sp.Dispose();
        }

        private static IServiceCollection Auth(StandInIdentityProvider idp, string login, string passwordHash) =>
            new ServiceCollection()
                .Configure<CredentialsOptions>(o => { o.LoginOverride = login; o.PasswordHashOverride = passwordHash; })
                .AddOAuth(() => idp.Address.ToString());

        // As UseAmplitudeMetricsServices registers them, with a loopback address and a test key.
        private static (ServiceProvider, IHostedService, IAmplitudeProducer) Amplitude(StandInServer endpoint, int batchSize, double batchSeconds, double pollSeconds)
        {
            var services = new ServiceCollection();
            services.AddSingleton<AmplitudeStaticInfo>();
            services.AddSingleton<IAmplitudeProducer, AmplitudeProducer>();
            services.AddHttpClient<AmplitudeHttpClient>(http => { http.BaseAddress = endpoint.Address; });
            services.AddSingleton<AmplitudeBatchSender>().Configure<AmplitudeRequestOptions>(c => c.UseAmplitudeApiKey("test-key"));
            services.AddHostedService<AmplitudeHostedService>().Configure<AmplitudeHostedServiceOptions>(c =>
            {
                c.SetBatchSize(batchSize);
                c.SetBatchIntervalInSeconds(batchSeconds);
                c.SetPollIntervalInSeconds(pollSeconds);
            });
            var sp = services.BuildServiceProvider();
            // The Amplitude service is the only hosted service registered, so Single holds.
            return (sp, sp.GetServices<IHostedService>().Single(), sp.GetRequiredService<IAmplitudeProducer>());
        }

        private static int EventCount(Received request) =>
            JsonDocument.Parse(request.Body).RootElement.GetProperty("events").GetArrayLength();

        private static async Task WaitFor(Func<bool> condition)
        {
            // This gives up after about 5 s without failing; the asserts that follow report the
            // outcome.
            for (var waited = 0; !condition() && waited < 5000; waited += 20)
                await Task.Delay(20);
        }
    }
}
