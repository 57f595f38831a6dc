/*
 * Backs one payment tile. The constructor fixes its label, icon and selection callback, while the
 * observable Kind, IsEnabled, IsBusy and Badge properties drive the view. Changing Kind raises
 * change notifications for the four Is* flags, and changing Badge does so for HasBadge.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Order;

namespace DraneTro.Mobile.ViewModels.Payment;

/// <summary>
/// One pressable tile in the payment grid. <see cref="Badge"/> shows a count when above 0.
/// </summary>
public partial class PaymentMethodOption : ObservableObject
{
    private readonly string actionLabel;
    private readonly string actionIcon;
    private readonly Func<Task> choose;

    /// <summary>Visual kind of the tile.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCash), nameof(IsWash), nameof(IsAccent), nameof(IsDanger))]
    private PaymentTileKind kind;

    [ObservableProperty]
    private bool isEnabled = true;

    [ObservableProperty]
    private bool isBusy;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasBadge))]
    private int badge;

    public PaymentMethodOption(string label, string icon, Func<Task> choose)
    {
        this.actionLabel = label;
        this.actionIcon = icon;
        this.choose = choose;
    }

    /// <summary>Action label.</summary>
    public string Label => actionLabel;

    /// <summary>Action icon.</summary>
    public string Icon => actionIcon;

    public bool IsCash => Kind == PaymentTileKind.Cash;

    public bool IsWash => Kind == PaymentTileKind.Wash;

    public bool IsAccent => Kind == PaymentTileKind.Accent;

    public bool IsDanger => Kind == PaymentTileKind.Danger;

    /// <summary>
    /// A badge of 0 or a negative count hides the badge.
    /// </summary>
    public bool HasBadge => Badge > 0;

    /// <summary>
    /// The toolkit turns this into ChooseCommand. When IsEnabled is false, it returns an already
    /// completed task without running the callback. IsBusy is not consulted here.
    /// </summary>
    [RelayCommand]
    private Task Choose() => IsEnabled ? choose() : Task.CompletedTask;
}
