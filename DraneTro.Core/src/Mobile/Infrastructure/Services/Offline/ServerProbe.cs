using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DraneTro.Api.Core.Handlers;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Utilities.Tracker;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Networking;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Offline
{
	/// <summary>
	/// Active recovery of the shared <see cref="IServerReachability"/> verdict. Cheap events plus a
	/// timer, never a poll loop on a healthy system:
	///
	/// - the verdict flips to unreachable → probe every <see cref="ServerReachability.ProbeInterval"/>;
	/// - network restored → probe once.
	///
	/// The probe never sets the verdict to unreachable: only the request path
	/// (<see cref="ReachabilityHandler"/>) may do that. A probe that gets any HTTP response —
	/// 401 for an expired session included — means the server is reachable again.
	/// </summary>
	public sealed class ServerProbe : IDisposable
	{
		private readonly IServerReachability reachability;
		private readonly IHttpClientFactory httpFactory;
		private readonly IConfigService config;
		private readonly ILogger<ServerProbe> logger;
		private Timer? _timer;
		private int _running;
		private bool _started;

		public ServerProbe(IServerReachability reachability, IHttpClientFactory httpFactory,
			IConfigService config, ILogger<ServerProbe> logger)
		{
			this.reachability = reachability;
			this.httpFactory = httpFactory;
			this.config = config;
			this.logger = logger;
		}

		public void Start()
		{
			if (_started) return;
			_started = true;
			// Created disarmed; OnReachabilityChanged below arms it only if the verdict is already
			// offline.
			_timer = new Timer(_ => ProbeAsync("timer").Forget(), null, Timeout.Infinite, Timeout.Infinite);
			reachability.Changed += OnReachabilityChanged;
			// Connectivity.Current can throw on a host with no platform implementation; the probe
			// then relies on verdict flips alone.
			try { Connectivity.Current.ConnectivityChanged += OnConnectivityChanged; }
			catch (Exception) { /* no platform — verdict flips still trigger probes */ }
			OnReachabilityChanged();
		}

		/// <summary>Offline → start probing on a timer; reachable → stop probing entirely.</summary>
		private void OnReachabilityChanged()
		{
			var interval = ServerReachability.ProbeInterval;
			if (reachability.IsOffline)
				_timer?.Change(interval, interval);
			else
				_timer?.Change(Timeout.Infinite, Timeout.Infinite);
		}

		private void OnConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
		{
			if (e.NetworkAccess == NetworkAccess.Internet)
				ProbeAsync("connectivity restored").Forget();
		}

		private async Task ProbeAsync(string reason)
		{
			// Probing a reachable server is pointless, and the probe can never mark it unreachable
			// anyway.
			if (!reachability.IsOffline) return;
			// Single-flight guard: a timer tick and a connectivity event arriving together start
			// only one request; the second returns without waiting.
			if (Interlocked.Exchange(ref _running, 1) == 1) return;
			try
			{
				// The same budget the request path uses, so the probe never waits longer than a
				// real request would.
				using var budget = new CancellationTokenSource(ReachabilityHandler.OfflineBudget);
				var http = httpFactory.CreateClient();
				// Any HTTP response answers the question; only a transport failure
				// (DNS, TCP, TLS, timeout) leaves the verdict "unreachable".
				using var request = new HttpRequestMessage(HttpMethod.Get, new Uri(config.BaseUrl));
				// Headers are enough to prove the server answered; the body is never read.
				using var response = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, budget.Token);
				Tracker.TrackEvent($"Server probe ({reason}) → {(int)response.StatusCode}: back online");
				reachability.ReportReached();
			}
			catch (HttpRequestException)
			{
				// still down (or no network) — keep probing
			}
			catch (OperationCanceledException)
			{
				// budget elapsed — still down
			}
			catch (Exception ex)
			{
				logger.LogError(ex, "Server probe ({Reason}) failed", reason);
			}
			finally
			{
				// Always released, including after cancellation or an unexpected error, so later
				// probes are not blocked forever.
				Interlocked.Exchange(ref _running, 0);
			}
		}

		public void Dispose()
		{
			if (!_started) return;
			reachability.Changed -= OnReachabilityChanged;
			try { Connectivity.Current.ConnectivityChanged -= OnConnectivityChanged; } catch (Exception) { }
			_timer?.Dispose();
			_timer = null;
			_started = false;
		}
	}
}
