using Microsoft.Maui.Networking;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Offline;

namespace DraneTro.Mobile.Infrastructure.Services.Offline
{
	/// <summary>
	/// Mobile binding of <see cref="IServerWaitBudget"/>: the cashier's wait budget follows the
	/// device's network access. Connectivity is injectable so a platform can swap in its own
	/// access source.
	/// </summary>
	public sealed class ServerWaitBudget : IServerWaitBudget
	{
		private readonly IConnectivity? connectivity;

		public ServerWaitBudget(IConnectivity? connectivity = null) => this.connectivity = connectivity;

		public System.TimeSpan? ForCashierRequest()
		{
			NetworkAccess access;
			// Any failure reading network access, such as no platform, falls back to Unknown
			// rather than throwing to the caller.
			try { access = (connectivity ?? Connectivity.Current).NetworkAccess; }
			catch (System.Exception) { access = NetworkAccess.Unknown; }
			return PinScreenServerBudget.For(access);
		}
	}
}
