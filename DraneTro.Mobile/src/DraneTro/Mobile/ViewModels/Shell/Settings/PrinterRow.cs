using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Mobile.Infrastructure.Services.Printing;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;

/// <summary>One bookmarked printer in the list, with transient test state.</summary>
public partial class PrinterRow(LocalPrinterTarget target) : ObservableObject
{
    /// <summary>
    /// Mutable: editing a server printer replaces it with the edited copy so the
    /// removal paths (which read the live target at fire time) act on the
    /// current values rather than the pre-edit snapshot.
    /// </summary>
    public LocalPrinterTarget Target { get; private set; } = target;

    public string Id => Target.Id;
    public string Name => Target.Name;

    public string Detail => Target.Kind switch
    {
        PrinterTransportKind.Tcp => $"{Target.Host}:{Target.Port}",
        PrinterTransportKind.Bluetooth => Target.Address ?? string.Empty,
        PrinterTransportKind.Usb => Target.Address ?? string.Empty,
        _ => string.Empty,
    };

    public string KindLabel => Target.Kind switch
    {
        PrinterTransportKind.Tcp => "Wi-Fi",
        PrinterTransportKind.Bluetooth => "Bluetooth",
        PrinterTransportKind.Usb => "USB",
        _ => string.Empty,
    };

    /// <summary>A printer the server supplies carries the id of its server configuration.</summary>
    public bool IsFromServer => Target.ServerPrinterConfigId is not null;

    /// <summary>
    /// Configuration is offered only for printers not supplied by the server.
    /// </summary>
    public bool CanConfigure => !IsFromServer;

    /// <summary>Upgrade this bookmark in place with the server's authoritative copy.</summary>
    public void Update(LocalPrinterTarget target)
    {
        // Name, Detail and KindLabel are computed from Target, so the view only refreshes them
        // when they are raised explicitly below.
        Target = target;
        OnPropertyChanged(nameof(Name));
        OnPropertyChanged(nameof(Detail));
        OnPropertyChanged(nameof(KindLabel));
    }

    /// <summary>
    /// The generated properties raise change notifications, so the view can flip the default marker
    /// and the testing spinner per row.
    /// </summary>
    [ObservableProperty] private bool _isDefault;
    [ObservableProperty] private bool _isTesting;

    /// <summary>
    /// Outcome of the last test. Nullable string so the view can hide it and
    /// colour it by success/failure without the VM formatting text per render.
    /// </summary>
    [ObservableProperty] private string? _testResult;
}
