using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Core.Services.Offline;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;

/// <summary>
/// One outbox order in the manager bindings — just the raw order model with
/// a few convenience accessors. The view formats (e.g. local-time display).
/// </summary>
public partial class OutboxOrderRow(OutboxOrder order) : ObservableObject
{
    /// <summary>
    /// Every accessor reads through to Order on each get and raises no change notification, so the
    /// bindings show the values Order held when they last read them.
    /// </summary>
    public OutboxOrder Order { get; } = order;

    public Guid ClientRequestId => Order.ClientRequestId;
    public string LocalNumber => Order.LocalNumber;
    public string? TakenByStaffId => Order.TakenByStaffId;
    /// <summary>
    /// Empty staff ids count as no taker, the same as null.
    /// </summary>
    public bool HasTaker => !string.IsNullOrEmpty(Order.TakenByStaffId);
    public int ItemCount => Order.Request.Items.Count;
    public string TableName => Order.Request.TableName;
    /// <summary>
    /// ToLocalTime uses the device time zone, and an Unspecified kind is treated as UTC.
    /// </summary>
    public DateTime CreatedAtLocal => Order.CreatedAtUtc.ToLocalTime();
    public bool IsPending => Order.State == OutboxOrderState.Pending;
    public bool IsRejected => Order.State == OutboxOrderState.Rejected;

    /// <summary>Binding-facing error text. The view decides how to display it.</summary>
    public string? Error => Order.LastError;
    /// <summary>
    /// Whitespace-only error text counts as no error, even though Error still returns it.
    /// </summary>
    public bool HasError => !string.IsNullOrWhiteSpace(Order.LastError);
}
