using DraneTro.Contracts.Identity;
using DraneTro.PrintAgent.Lan;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Process-wide handle on the two Print Agent collaborators this device offers another
/// device on the LAN: sign-in and kitchen printing.
/// </summary>
/// <remarks>
/// Both exist only on a device running the full application (Android, Windows), so it
/// is normal for them to be absent on every other platform.
/// </remarks>
public static class LocalPrintAgent
  {
  /// <summary>
  /// The agent's offline PIN verifier, or <see langword="null"/> anywhere the full
  /// application does not run.
  /// </summary>
  public static OfflinePinChecker? PinChecker { get; set; }

  /// <summary>
  /// Whether preparing a kitchen ticket is worth broadcasting: true on the platforms
  /// that run the full application (Android, Windows).
  /// </summary>
  public static bool CanBroadcast => Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android
                                     || Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.WinUI;

  /// <summary>
  /// The agent's kitchen printer, or <see langword="null"/> anywhere the full
  /// application does not run. Infrastructure depends only on
  /// <see cref="IOfflineKitchenPrinter"/>; the concrete printer is platform code and is
  /// injected by the host, never referenced from here.
  /// </summary>
  public static IOfflineKitchenPrinter? KitchenPrinter { get; set; }
  }

/// <summary>
/// What the agent's list said about the machine itself, before anyone is asked to sign
/// in.
/// </summary>
public sealed record AgentProbe(string AgentName, bool IsThisTablet, bool HasList, int CanSignIn);

/// <summary>
/// The agent's verdict on one PIN: the outcome, how many attempts remain, and the
/// matched user, if any.
/// </summary>
public sealed record AgentPinVerdict(
  LanPinOutcome Outcome,
  int AttemptsRemaining,
  UserDto? User);
