using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Profile;
using Microsoft.Maui.Networking;
using Microsoft.Extensions.Logging;
using DraneTro.Core.Utilities.Tracker;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Offline
{
	/// <summary>
	/// Drains the local outbox to the server at the moments a drain is possible again:
	///
	/// - startup — orders recorded by a previous run/session;
	/// - network restored — the platform's Connectivity event reports internet access again;
	/// - server reachable again — the shared reachability verdict flips back, plus a periodic
	///   retry while it stays offline;
	/// - resume — a cheap recheck for orders recorded while the app sat in background.
	///
	/// Sign-in additionally triggers a drain (<see cref="OnSignedIn"/>): stranded SHIFT takings
	/// recorded on a signed-out terminal should not wait for the next app launch.
	/// </summary>
	public sealed class OutboxDrainCoordinator : IDisposable
	{
		private readonly IOrderOutbox outbox;
		private readonly IAuthenticationService auth;
		private readonly IProfileService profile;
		private readonly IToastService toasts;
		private readonly ILocalizationService localization;
		private readonly ILogger<OutboxDrainCoordinator> logger;
		// Optional: a flip back to reachable triggers a drain, and while offline a retry timer
		// re-checks the queue. Without it only the other triggers apply.
		private readonly IServerReachability? reachability;

		/// <summary>How often the coordinator retries a drain while the server is unreachable.</summary>
		public static readonly TimeSpan RetryInterval = TimeSpan.FromSeconds(30);
		private Timer? retry;
		private DateTime lastReminderUtc = DateTime.MinValue;
		private readonly System.Threading.Lock reminderGate = new();
		private static readonly TimeSpan ReminderInterval = TimeSpan.FromHours(1);
		private bool _started;

		public OutboxDrainCoordinator(
			IOrderOutbox outbox, IAuthenticationService auth, IProfileService profile,
			IToastService toasts, ILocalizationService localization, ILogger<OutboxDrainCoordinator> logger,
			IServerReachability? reachability = null)
		{
			this.outbox = outbox;
			this.auth = auth;
			this.profile = profile;
			this.toasts = toasts;
			this.localization = localization;
			this.logger = logger;
			this.reachability = reachability;
		}

		public void Start()
		{
			// Start is idempotent and does nothing when the outbox is disabled, so no handlers or
			// timer exist in that case; Dispose relies on _started to know whether there is
			// anything to unhook.
			if (_started || !outbox.IsEnabled) return;
			_started = true;

			Connectivity.ConnectivityChanged += OnConnectivityChanged;
			if (reachability != null)
			{
				reachability.Changed += OnReachabilityChanged;
				// First tick fires one RetryInterval after start, then every 30 s; the callback
				// itself returns at once while the server is reachable, so the timer costs nothing
				// on a healthy system.
				retry = new Timer(_ => RetryWhileOffline(), null, RetryInterval, RetryInterval);
			}

			// Startup drain covers orders left by an earlier run or session, before any event has
			// had a chance to fire.
			TriggerDrain("startup");
		}

		/// <summary>App returned to the foreground — an order recorded while we were backgrounded.</summary>
		public void OnResumed() => TriggerDrain("resume");

		/// <summary>
		/// Login just completed — drain under the (possibly new) session. This is what makes stranded
		/// SHIFT takings of a signed-out terminal reach the server at sign-in.
		/// </summary>
		public void OnSignedIn() => TriggerDrain("signed in");

		private void OnConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
		{
			// Only a transition to full internet access triggers; losing access or reaching a
			// constrained/local network does not.
			if (e.NetworkAccess != NetworkAccess.Internet) return;
			TriggerDrain("connectivity restored");
		}

		private void OnReachabilityChanged()
		{
			var r = reachability;
			// Read once into a local so the null check and IsOffline use the same reference; a
			// flip to offline is ignored here.
			if (r == null || r.IsOffline) return;
			TriggerDrain("server reachable");
		}

		/// <summary>
		/// Offline and a drain is pending → try the queue again once the retry interval passes.
		/// This is what eventually sends the orders queued while the server was unreachable when it
		/// comes back. The check does nothing while the server is reachable, and only triggers a
		/// drain when this session has orders to send.
		/// </summary>
		private void RetryWhileOffline()
		{
			var r = reachability;
			// Only runs while the verdict is offline; the flip back to reachable is handled by
			// OnReachabilityChanged instead.
			if (r == null || !r.IsOffline) return;
			_ = Task.Run(async () =>
			{
				try
				{
					var me = profile.CurrentUser?.StaffId;
					// With no signed-in staff member nothing can match OutboxDrainRule.Sends, so
					// the queue is not read at all.
					if (me == null) return;
					var organization = profile.OrganizationSlug;
					// The pending check happens first so an empty or foreign-only queue does not
					// spin up a session attempt every 30 s.
					if ((await outbox.GetAllAsync()).Any(o => OutboxDrainRule.Sends(o, me, organization, includeOthers: false)))
						TriggerDrain("retry while offline");
				}
				catch (Exception ex)
				{
					logger.LogError(ex, "Offline retry check failed");
				}
			});
		}

		private void TriggerDrain(string reason)
		{
			// Fire-and-forget on the thread pool: triggers come from UI, platform and timer
			// threads, and each must return at once. Several drains may overlap; any serialization
			// is left to the outbox.
			_ = Task.Run(async () =>
			{
				try
				{
					// Drain under a server session only; without one stay silent — the retry timer
					// tries again while offline.
					if (!await auth.EnsureServerSessionAsync())
					{
						logger.LogInformation("Not draining ({Reason}) — no server session yet", reason);
						return;
					}

					// Count only what THIS session drains: an order pending from another user or
					// organization is not this session's queue.
					var me = profile.CurrentUser?.StaffId;
					var organization = profile.OrganizationSlug;
					var queued = await outbox.GetAllAsync();
					// Reminder-toast the orders no drain of this session can reach, at most hourly.
					RemindOfStrandedOrders(queued, me, organization);
					var pending = queued.Count(o => OutboxDrainRule.Sends(o, me, organization, includeOthers: false));
					// Nothing this session can send: skip logging, tracking and the drain call.
					if (pending == 0)
						return;
					logger.LogInformation("Sending {Count} queued order(s) taken by {StaffId} — {Reason}", pending, me, reason);
					Tracker.TrackEvent($"Outbox: sending {pending} queued order(s) — {reason}");
					await outbox.DrainAsync();
				}
				catch (Exception ex)
				{
					logger.LogError(ex, "Drain triggered by {Reason} failed", reason);
				}
			});
		}

		/// <summary>
		/// Shows a warning toast with the count of stranded orders, at most once per
		/// <see cref="ReminderInterval"/>.
		/// </summary>
		private void RemindOfStrandedOrders(IReadOnlyList<OutboxOrder> queued, string? me, string? organization)
		{
			var now = DateTime.UtcNow;
			// The stranded count is taken outside the lock; only the timestamp check-and-set needs
			// to be atomic.
			var stranded = queued.Count(o => OutboxDrainRule.IsStranded(o, me, organization, now));
			if (stranded == 0) return;
			lock (reminderGate)
			{
				// Stamp is updated inside the lock so concurrent drains show at most one toast per
				// hour; the toast itself is shown outside it. The first reminder shows immediately
				// because lastReminderUtc starts at MinValue.
				if (now - lastReminderUtc < ReminderInterval) return;
				lastReminderUtc = now;
			}
			toasts.ShowWarning(localization.Format("mobile.settings.outbox.stranded", stranded));
		}

		public void Dispose()
		{
			// Unsubscribes only what Start subscribed; safe to call before Start or more than
			// once.
			if (!_started) return;
			Connectivity.ConnectivityChanged -= OnConnectivityChanged;
			if (reachability != null) reachability.Changed -= OnReachabilityChanged;
			retry?.Dispose();
			retry = null;
			_started = false;
		}
	}
}
