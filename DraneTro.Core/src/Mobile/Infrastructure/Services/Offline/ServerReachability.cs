using System;
using System.Threading;
using Microsoft.Maui.Networking;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Utilities.Tracker;

namespace DraneTro.Mobile.Infrastructure.Services.Offline
{
	/// <summary>
	/// Shared reachability verdict: a latch the background services consult to stop hammering a
	/// server that a request just found unreachable.
	///
	/// <p>The verdict is <b>sticky</b>: there is no expiry by the clock. It stays offline until a
	/// request actually reaches the server and reports it (<see cref="ReportReached"/>).</p>
	/// <p>Losing usable network sets it offline. A network report with usable access does not
	/// clear it; it only re-opens the probe slot (<see cref="TryClaimProbe"/>), so pending requests
	/// may go to the network at most once per <see cref="ProbeInterval"/>.</p>
	/// <p>The event fires exactly on offline-state transitions, so subscribers run on real edges,
	/// not in bulk.</p>
	/// </summary>
	public sealed class ServerReachability : IServerReachability
	{
		/// <summary>Spacing between recovery probe attempts.</summary>
		public static readonly TimeSpan ProbeInterval = TimeSpan.FromSeconds(10);

		private volatile bool _offline;
		private long _lastProbeTicks;

		/// <summary>
		/// Seeded from the current network access so a cold start with no usable network is offline
		/// from the start. An unknown access counts as usable.
		/// </summary>
		public ServerReachability()
		{
			try
			{
				// Unknown access counts as usable, so only a definite no-internet state starts
				// offline.
				_offline = !HasInternet(Connectivity.Current.NetworkAccess);
				Connectivity.Current.ConnectivityChanged += OnConnectivityChanged;
			}
			catch (Exception)
			{
				// No platform connectivity service (unit-test host) — stays reachable until a
				// request actually proves otherwise, which is the conservative default.
			}
		}

		public bool IsOffline => _offline;

		public event Action? Changed;

		public void ReportReached() => Set(false);

		public void ReportUnreachable() => Set(true);

		public bool TryClaimProbe()
		{
			var now = Environment.TickCount64;
			var stamp = Interlocked.Read(ref _lastProbeTicks);
			// A stamp of 0 means never claimed or reset by a network report. Example: a claim at
			// 50,000 ms blocks claims until 60,000 ms.
			if (stamp != 0 && now - stamp < (long)ProbeInterval.TotalMilliseconds)
				return false;
			// Compare-exchange against the read stamp so only one of several concurrent callers
			// wins the slot.
			return Interlocked.CompareExchange(ref _lastProbeTicks, now, stamp) == stamp;
		}

		/// <summary>
		/// A request leaving while offline is this interval's probe, so pending requests wait for
		/// the next slot.
		/// </summary>
		public void StartSessionRetry()
		{
			if (_offline)
				Interlocked.Exchange(ref _lastProbeTicks, Environment.TickCount64);
		}

		/// <summary>Any response proves the server reachable.</summary>
		public void OnSuccess() => ReportReached();

		public void OnOperationCancelled(string method, string url, double elapsedMs)
		{
			Tracker.TrackEvent($"{method} {url} timed out after {elapsedMs:0} ms: server unreachable");
			ReportUnreachable();
		}

		public void OnApiRequestFailed(string method, string url, string message, double elapsedMs)
		{
			Tracker.TrackEvent($"{method} {url} failed after {elapsedMs:0} ms ({message}): server unreachable");
			ReportUnreachable();
		}

		/// <summary>
		/// Losing usable network sets the verdict offline. Usable network does NOT reset it — the
		/// request path's own outcome is the reachability verdict; it only re-opens the probe slot
		/// (<see cref="TryClaimProbe"/>).
		/// </summary>
		private void OnConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
		{
			if (!HasInternet(e.NetworkAccess))
				Set(true);
			else
				Interlocked.Exchange(ref _lastProbeTicks, 0);
		}

		private static bool HasInternet(NetworkAccess access) =>
			access == NetworkAccess.Unknown || access == NetworkAccess.Internet;

		private void Set(bool offline)
		{
			// Duplicate reports are dropped so Changed fires only on real edges. The
			// check-then-set is not atomic, so two racing opposite reports may both fire.
			if (_offline == offline) return;
			_offline = offline;
			Changed?.Invoke();
		}
	}
}
