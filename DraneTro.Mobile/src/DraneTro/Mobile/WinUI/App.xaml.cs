using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;

namespace DraneTro.Mobile.WinUI;

/// <summary>
/// Provides application-specific behavior to supplement the default Application class.
/// </summary>
public partial class App : MauiWinUIApplication, IXamlMetadataProvider
{
    /// <summary>
    /// Initializes the singleton application object.
    /// </summary>
    public App()
    {
        // Loads the XAML-declared resources of this application.
        InitializeComponent();
    }

    /// <summary>
    /// Hands start-up to the shared MAUI program builder.
    /// </summary>
    protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
