using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// One Payment method toggle row. When <see cref="IsLocked"/> is true the row is shown but
/// read-only.
/// </summary>
public sealed partial class PaymentMethodToggleRow : ObservableObject
{
    private readonly PaymentMethod _method;
    private readonly string _label;
    private readonly Action _changed;

    public PaymentMethodToggleRow(PaymentMethod method, string label, bool isOn, Action changed)
    {
        _method = method;
        _label = label;
        _changed = changed;
        // Assigns the backing field directly so the initial value does not raise OnIsOnChanged and
        // report a change that never happened.
        _isOn = isOn;
    }

    public PaymentMethod Method => _method;

    public string Label => _label;

    public bool IsUnlocked => !IsLocked;

    [ObservableProperty]
    private bool _isOn;

    /// <summary>
    /// The generated IsLocked setter also raises IsUnlocked, which is derived and has no setter of
    /// its own.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsUnlocked))]
    private bool _isLocked;

    /// <summary>
    /// Runs only when IsOn actually changes; setting the same value again reports nothing.
    /// </summary>
    partial void OnIsOnChanged(bool value) => _changed();
}
