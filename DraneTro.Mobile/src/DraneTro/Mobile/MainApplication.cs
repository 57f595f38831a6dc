using Android.App;
using Android.Content.Res;
using Android.Runtime;
using CommunityToolkit.Maui;

namespace DraneTro.Mobile;


#if DEBUG
[Application(
	UsesCleartextTraffic = true, // Only allow clear text traffic in debug mode
	NetworkSecurityConfig = "@xml/network_security_config",
	HardwareAccelerated = false
)]
#else
[Application(
	UsesCleartextTraffic = false,
	NetworkSecurityConfig = "@xml/network_security_config"
)]
#endif
public class MainApplication : MauiApplication {
	public MainApplication(nint handle, JniHandleOwnership ownership) : base(handle, ownership) {}

	protected override MauiApp CreateMauiApp() {
		return MauiProgram.CreateMauiApp();
	}
}
