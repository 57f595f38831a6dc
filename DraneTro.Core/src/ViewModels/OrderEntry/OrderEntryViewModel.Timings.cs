using CommunityToolkit.Mvvm.ComponentModel;


namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// Drives the Order Entry screen. Holds the live check and every command the screen binds
/// to — the client picker, the order-type picker, the check tabs, the table picker, the
/// fullscreen <c>Customizer</c> modal, line notes and removal, the courier tender picker,
/// pre-check printing and payment.
/// </summary>
public partial class OrderEntryViewModel : ObservableObject
{
	/// <summary>
	/// Taps on the reorder control that land within 700 ms of each other are treated as one, so a
	/// double tap does not queue the same reorder twice.
	/// </summary>
	internal static readonly TimeSpan ReorderTapGrace = TimeSpan.FromMilliseconds(700);

	/// <summary>
	/// Coupons are rebuilt before the discount is announced, so bindings that read the total never
	/// see the old coupon set.
	/// </summary>
	private void RecomputeTotalDiscount()
	{
		RebuildCoupons();
		NotifyDiscount();
	}

	private static readonly TimeSpan RelativeReadyByTolerance = TimeSpan.FromMinutes(2);

	/// <summary>
	/// A quiet submission leaves SubmitError as it was; only a normal submission shows the error to
	/// staff.
	/// </summary>
	private void ReportError(string? error, ref SubmitContext context)
	{
		if (!context.quiet)
			SubmitError = error;
	}

	/// <summary>Bounds the pre-check number lookup.</summary>
	private static readonly TimeSpan PrecheckNumberTimeout = TimeSpan.FromSeconds(5);

	/// <summary>Bounds the order lookup a resume-parked tap makes — short, so a dead link
	/// can't strand the screen.</summary>
	private static readonly TimeSpan RestoredOrderLookupTimeout = TimeSpan.FromSeconds(5);

	/// <summary>Bounds the available-currency lookup — short, so a dead link just leaves the
	/// control empty instead of hanging it.</summary>
	private static readonly TimeSpan CurrencyLookupTimeout = TimeSpan.FromSeconds(3);
}
