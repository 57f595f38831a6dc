using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.ApplicationModel;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Auth;
using DraneTro.Mobile.Services.Auth;
using DraneTro.Mobile.Services.Notifications;
using DraneTro.Mobile.Infrastructure.Services.Offline;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Settings;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.Services.Localization;
using DraneTro.Mobile.ViewModels.Auth.Welcome;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.ViewModels.Auth.SlugLogin;
using DraneTro.Mobile.ViewModels.Auth.PinLogin;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Launch;
using DraneTro.Mobile.ViewModels.Login;
using static DraneTro.Lib.Extensions.TasksExtensions;

namespace DraneTro.Mobile;

// Owns the app's journey — where to go at startup, after login, and when signed out.
// SRP: one reason to change (navigation flow). No UI, no navigation stack manipulation.
public class Coordinator
{
	[AllowNull, MaybeNull]
	private INavigationService _navigationService;

	[AllowNull, MaybeNull]
	private IAuthenticationService _authenticationService;

	[AllowNull, MaybeNull]
	private IShellResumeState _shellResume;

	[AllowNull, MaybeNull]
	private INotificationSession _notifications;

	[AllowNull, MaybeNull]
	private OfflineStaffListSync _offlineStaffListSync;

	[AllowNull, MaybeNull]
	private OutboxDrainCoordinator _outboxDrain;

	[AllowNull, MaybeNull]
	private IProfileService _profileService;

	[AllowNull, MaybeNull]
	private IOrderDraftStore _orderDraftStore;

	[AllowNull, MaybeNull]
	private ShellLock _shellLock;

	/// <summary>
	/// The service is resolved on first use and kept in the field.
	/// </summary>
	private INavigationService NavigationService => DependencyResolver.GetService<INavigationService>(ref _navigationService);

	private IAuthenticationService AuthenticationService => DependencyResolver.GetService<IAuthenticationService>(ref _authenticationService);

	private IShellResumeState ShellResume => DependencyResolver.GetService<IShellResumeState>(ref _shellResume);

	private INotificationSession Notifications => DependencyResolver.GetService<INotificationSession>(ref _notifications);

	private OfflineStaffListSync OfflineStaffListSync => DependencyResolver.GetService<OfflineStaffListSync>(ref _offlineStaffListSync);

	private OutboxDrainCoordinator OutboxDrain => DependencyResolver.GetService<OutboxDrainCoordinator>(ref _outboxDrain);

	private IProfileService ProfileService => DependencyResolver.GetService<IProfileService>(ref _profileService);

	private IOrderDraftStore OrderDraftStore => DependencyResolver.GetService<IOrderDraftStore>(ref _orderDraftStore);

	private ShellLock ShellLock => DependencyResolver.GetService<ShellLock>(ref _shellLock);

	// One place to change where the app launches; no navigation stack iteration
	public IBaseViewModel Launch() => NavigationService.CreatePage<ILaunchViewModel>();

	public Task StartAuthenticationAsync()
	{
		// A saved slug skips the welcome page.
		if (!AuthenticationService.SavedOrganizationSlug.IsEmpty())
			return ResetToAsync<ISlugLoginViewModel>();
		else
			return ResetToAsync<IWelcomeViewModel>();
	}

	// Entering slug-login from anywhere (welcome, launch)
	public Task OpenSlugLoginAsync()
	{
		// If slug login is already directly under the top page, going back to it avoids pushing a
		// duplicate.
		if (NavigationService.IsUnderTop<SlugLoginViewModel>())
			return CloseAsync();
		else
			return PushAsync<ISlugLoginViewModel>();
	}

	// Entering sign-up; if it is already right under the top page, go back to it
	public Task OpenSignUpAsync()
	{
		if (NavigationService.IsUnderTop<SignUpHostViewModel>())
			return CloseAsync();
		else
			return PushAsync<ISignUpHostViewModel>();
	}

	// Leaving sign-up closes the top page
	public Task LeaveSignUpAsync() => CloseAsync();

	// Org resolved — enter pin login inside the login page.
	public Task OrganizationResolvedAsync(OrganizationDto organization, string? userName = null) =>
		SafeInvokeOnMainThread(async () =>
		{
			await NavigationService.OpenPageAsync<ILoginViewModel, LoginIntent>(
				new LoginIntent { Organization = organization, UserName = userName }, redirect: true);
		});

	public Task OpenPinLoginAsync() => SafeInvokeOnMainThread(async () =>
	{
		await NavigationService.OpenPageAsync<IPinLoginViewModel, PinLoginIntent>(
			new PinLoginIntent { Mode = PinLoginMode.FromLogin });
	});

	public Task LockAsync()
	{
		// A lock that is already in place is not opened a second time, and the notification
		// session is not stopped again.
		if (ShellLock.IsLocked)
			return Task.CompletedTask;

		// Stop the notification session off the main thread before the pin dialog opens.
		Task.Run(() => Notifications.StopAsync()).Forget();

		return SafeInvokeOnMainThread(async () =>
		{
			// Checked again on the main thread, because two calls can both pass the first check
			// before either one marks the shell locked.
			if (ShellLock.IsLocked)
				return;

			var shell = ShellLock.Current;
			if (shell is not null)
			{
				// The pin dialog is a modal over the shell, which stays underneath
				ShellLock.MarkLocked();
				shell.OnLocked();

				await NavigationService.OpenModalPageAsync<IPinLoginViewModel, PinLoginIntent>(
					new PinLoginIntent { Mode = PinLoginMode.FromLock });
			}
			else
				await NavigationService.OpenPageAsync<IPinLoginViewModel, PinLoginIntent>(
					new PinLoginIntent { Mode = PinLoginMode.FromLock }, redirect: true);
		});
	}

	// A stored session is resumed through the pin login for that staff member
	public Task ResumeStoredSessionAsync(string staffId) => SafeInvokeOnMainThread(async () =>
	{
		await NavigationService.OpenPageAsync<IPinLoginViewModel, PinLoginIntent>(
			new PinLoginIntent { Mode = PinLoginMode.FromStoredSession, StaffId = staffId }, redirect: true);
	});

	// Starting offline goes straight to the pin login
	public Task OfflineStartAsync() => SafeInvokeOnMainThread(async () =>
	{
		await NavigationService.OpenPageAsync<IPinLoginViewModel, PinLoginIntent>(
			new PinLoginIntent { Mode = PinLoginMode.FromOfflineStart }, redirect: true);
	});

	// Pin-login is a page on top of the stack
	public Task LeavePinLoginAsync() => CloseAsync();

	// Going back to login can be requested more than once at the same time;
	// all callers share the one navigation in flight.
	private readonly object _backToLoginGate = new();
	private Task? _backToLogin;

	// Everything above login is torn down.
	public Task BackToLoginAsync()
	{
		lock (_backToLoginGate)
		{
			// Already in flight — return the same task
			if (_backToLogin is { IsCompleted: false } running)
				return running;

			return _backToLogin = SafeInvokeOnMainThread(async () =>
			{
				await OpenLoginAsync();
				// Kept shell sections are cleared only after the login page is open.
				DependencyResolver.GetService<KeptShellSections>().Clear();
			});
		}
	}

	// Organisation page for the saved organisation, if it can be loaded;
	// otherwise the slug login page.
	private async Task OpenLoginAsync()
	{
		var slug = AuthenticationService.SavedOrganizationSlug;
		if (slug.IsNotEmpty())
		{
			var found = await AuthenticationService.LoadOrganizationAsync(slug);
			// Any failed or empty lookup falls through to the slug login.
			if (found is not null && found.IsSuccess && found.Organization is not null)
			{
				await NavigationService.OpenPageAsync<ILoginViewModel, LoginIntent>(new LoginIntent
				{
					Organization = found.Organization
				}, redirect: true);
				return;
			}
		}

		await NavigationService.OpenPageAsync<ISlugLoginViewModel>(redirect: true);
	}

	public async Task SignedInAsync(bool online = true)
	{
		Task.Run(() => Notifications.StartAsync()).Forget();
		OfflineStaffListSync.Start();
		WatchOfflineSignIn();

		// Offline there is no drain to start
		if (online)
			OutboxDrain.OnSignedIn();

		// Offline the server cannot be asked for an order being paid
		var payingOrder = online ? FindPayingOrderAsync() : Task.FromResult<Guid?>(null);

		var localization = DependencyResolver.GetService<ILocalizationService>();
		var languageBefore = localization.CurrentLanguage;
		await FollowUserLanguageAsync(online);

		// Unlocking with the language unchanged resumes the locked shell instead of rebuilding it
		if (ShellLock.IsLocked)
		{
			var lockedShell = ShellLock.Current;
			// A language change goes on to a full shell restart below, even while the shell is
			// locked, so that the pages render in the new language.
			if (lockedShell is not null && localization.CurrentLanguage == languageBefore)
			{
				var payingId = await payingOrder;

				// Priority order: an order being paid goes to the register, then an unsent draft
				// goes to new order, then the last section used. With no remembered section, the
				// first path falls back to the ShellSection default.
				var resumeAt = payingId is not null
					? ShellSection.VirtualRegister
					: (await HasUnsentCheckAsync())
						? ShellSection.NewOrder
						: ShellResume.Section.GetValueOrDefault();

				await SafeInvokeOnMainThread(async () =>
				{
					// The resume is started before the shell is marked unlocked and the modal is
					// closed, and awaited only afterwards. This lets the shell begin moving to its
					// section while the pin dialog is still going away.
					var resume = lockedShell.ResumeAfterUnlockAsync(resumeAt, payingId);
					ShellLock.MarkUnlocked();
					await NavigationService.CloseModalPageAsync();
					await resume;
				});
				return;
			}

			// The shell is rebuilt below, so the old lock no longer applies
			ShellLock.MarkUnlocked();
		}

		// An order being paid is picked back up on the register
		var payingOrderId = await payingOrder;
		if (payingOrderId is { } unsentId)
		{
			await SafeInvokeOnMainThread(async () =>
			{
				await NavigationService.OpenPageAsync<IMainViewModel, MainIntent>(new MainIntent
				{
					Section = ShellSection.VirtualRegister,
					PayingOrderId = unsentId
				}, redirect: true);
			});
			return;
		}

		// An unsent order draft brings the user back to the new order section
		if (await HasUnsentCheckAsync())
		{
			await RestartShellAsync(ShellSection.NewOrder);
			return;
		}

		// Restart on the section they left
		await (ShellResume.Section is { } section
			? RestartShellAsync(section)
			: ResetToAsync<IMainViewModel>());
	}

	private void WatchOfflineSignIn()
	{
		// The events are subscribed once, so repeated sign-ins do not stack up handlers.
		if (_watchingOfflineSignIn)
			return;

		_watchingOfflineSignIn = true;

		var auth = DependencyResolver.GetService<IAuthenticationService>();

		// A refused offline sign-in locks again and warns, on the main thread
		auth.OfflineSignInRefused += () => MainThread.BeginInvokeOnMainThread(() =>
		{
			// The authentication service is locked before the pin dialog is shown again.
			auth.Lock();
			LockAsync().Forget();

			DependencyResolver.GetService<IToastService>()
			                  .ShowWarning(DependencyResolver.GetService<ILocalizationService>()["mobile.pin.offline.refused"]);
		});

		// Back online: start what an offline sign-in left stopped
		auth.SessionBecameOnline += () =>
		{
			// These are the same starts that an online sign-in performs; offline sign-in skipped
			// the outbox drain.
			Task.Run(() => Notifications.StartAsync()).Forget();
			OfflineStaffListSync.Start();
			OutboxDrain.OnSignedIn();
		};
	}

	private static readonly TimeSpan UserLanguageTimeout = TimeSpan.FromSeconds(3);

	// Sign-in waits at most this long for the server to report an order being paid
	private static readonly TimeSpan PayingOrderLookupTimeout = TimeSpan.FromSeconds(5);

	// The offline sign-in events are subscribed only once
	private bool _watchingOfflineSignIn;

	// The language the app started with, the last fallback when none other is supported
	private string? _startupLanguage;

	private async Task FollowUserLanguageAsync(bool online)
	{
		var localization = DependencyResolver.GetService<ILocalizationService>();
		var storage = DependencyResolver.GetService<IStorageService>();
		var userId = ProfileService.CurrentUser?.Id;

		// Set only on the first sign-in, so later calls keep the language from launch, not one
		// chosen for an earlier user.
		_startupLanguage ??= localization.CurrentLanguage;

		string? language = null;
		var answered = false;

		if (online)
		{
			var modules = DependencyResolver.GetService<ModuleService>();

			var load = RefreshSettingsAsync(modules);

			// The server gets at most three seconds. If the refresh finishes first, its result
			// decides the outcome. Otherwise the stored language is used for now.
			if (await Task.WhenAny(load, Task.Delay(UserLanguageTimeout)) == load)
			{
				// A failed refresh counts as no answer, so the remembered language is used
				answered = await load;
				if (answered)
					language = modules.Language;
			}
			// Too slow: remember the answer when it lands, but render now
			else
				RememberWhenLoadedAsync(load, modules, storage, userId).Forget();
		}

		// A server answer overwrites the stored value, even when that answer is null. With no
		// answer, the stored value is read back.
		if (answered)
			UserLanguageMemory.Set(storage, userId, language);
		else
			language = UserLanguageMemory.Get(storage, userId);

		// Fallback order: the server or remembered language, then the device language, then the
		// language the app started with. Each is used only if it is in the available list.
		var chosen = Supported(language, localization) ?? Supported(DependencyResolver.GetService<IDeviceSettingsService>().Language, localization) ?? _startupLanguage!;
		if (chosen != localization.CurrentLanguage)
			localization.SetLanguage(chosen);
	}

	// A late answer is remembered only if the same user is still signed in.
	private async Task RememberWhenLoadedAsync(Task<bool> load, ModuleService modules, IStorageService storage, Guid? userId)
	{
		if (!await load)
			return;

		// If a different user has signed in by the time the answer arrives, the late answer is
		// dropped so it is not stored under the new user.
		if (ProfileService.CurrentUser?.Id == userId)
			UserLanguageMemory.Set(storage, userId, modules.Language);
	}

	private static async Task<bool> RefreshSettingsAsync(ModuleService modules)
	{
		var (settings, scope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.SettingsService>();

		try
		{
			// Any exception counts as a failed refresh. The scope is disposed in every case.
			return await modules.RefreshAsync(settings);
		}
		catch (Exception)
		{
			return false;
		}
		finally
		{
			scope.Dispose();
		}
	}

	private async Task<bool> HasUnsentCheckAsync()
	{
		// Users without permission to create orders are never sent back to a draft.
		if (!ProfileService.HasPermission(Permission.CreateOrder))
			return false;

		if (ProfileService.CurrentUser?.Id is not { } userId)
			return false;

		var draft = await OrderDraftStore.LoadAsync(userId);

		// A draft counts only if it has content, is not stale, and belongs to the organisation
		// currently signed in.
		return draft is { IsEmpty: false, IsStale: false } && draft.BelongsTo(ProfileService.OrganizationSlug);
	}

	private async Task<Guid?> FindPayingOrderAsync()
	{
		var (orders, scope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.OrderService>();

		try
		{
			// Best-effort: a failure or timeout means no order to resume
			return await PayingOrderLocator.FindAsync(orders, ProfileService.CurrentUser?.Id)
			                               .WaitAsync(PayingOrderLookupTimeout);
		}
		catch (Exception)
		{
			return null;
		}
		finally
		{
			scope.Dispose();
		}
	}

	private static string? Supported(string? code, ILocalizationService localization) =>
		code is { Length: > 0 } && localization.AvailableLanguages.Any(l => l.Code == code) ? code : null;

	public async Task SignedOutAsync()
	{
		Task.Run(() => Notifications.StopAsync()).Forget();
		OfflineStaffListSync.Stop();
		// The remembered section is cleared so that the next user does not restart in the previous
		// user's section.
		ShellResume.Section = null;
		await BackToLoginAsync();
	}

	// Lib's helper is an extension method, which the static import does not make callable by its
	// name alone.
	private static Task SafeInvokeOnMainThread(Func<Task> action) => action.SafeInvokeOnMainThread();

	// On demand restart
	public Task RestartShellAsync(ShellSection section) => SafeInvokeOnMainThread(async () =>
	{
		await NavigationService.OpenPageAsync<IMainViewModel, MainIntent>(new MainIntent { Section = section }, redirect: true);
	});

	// Always return to the root of the stack
	private static Task ResetToAsync<TVm>() where TVm : IBaseViewModel => SafeInvokeOnMainThread(async () =>
	{
		await Instance.NavigationService.OpenPageAsync<TVm>(redirect: true);
	});

	// Moving between the authentication pages stacks them, so push backs out cleanly
	private static Task PushAsync<TVm>() where TVm : IBaseViewModel => SafeInvokeOnMainThread(async () =>
	{
		await Instance.NavigationService.OpenPageAsync<TVm>(redirect: false);
	});

	private static Task CloseAsync() => SafeInvokeOnMainThread(async () =>
	{
		await Instance.NavigationService.ClosePageAsync();
	});

	/// <summary>
	/// The static helpers below navigate through this single instance.
	/// </summary>
	public static readonly Coordinator Instance = new();
}
