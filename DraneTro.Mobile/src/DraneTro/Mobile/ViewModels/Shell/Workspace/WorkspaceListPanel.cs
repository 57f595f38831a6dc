using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

/// <summary>
/// One list in the workspace, bounded by <c>Capacity</c>. Pushing more rows
/// than fit shows the first <c>Capacity - 1</c> rows and a localized "more"
/// line that takes the last slot.
/// </summary>
public partial class WorkspaceListPanel : ObservableObject
{
    private readonly ILocalizationService _localization;
    private System.Collections.Generic.IReadOnlyList<WorkspaceOrderRow> _all =
        System.Array.Empty<WorkspaceOrderRow>();

    public WorkspaceListPanel(ILocalizationService localization)
    {
        _localization = localization;
        Rows = new ObservableCollection<WorkspaceOrderRow>();
    }

    public ObservableCollection<WorkspaceOrderRow> Rows { get; }

    [ObservableProperty] private string _title = string.Empty;
    [ObservableProperty] private string _emptyText = string.Empty;
    [ObservableProperty] private string _moreText = string.Empty;
    [ObservableProperty] private bool _hasMore;
    [ObservableProperty] private bool _isEmpty;
    /// <summary>
    /// Until a capacity is set, every row is shown.
    /// </summary>
    [ObservableProperty] private int _capacity = int.MaxValue;

    /// <summary>
    /// Re-slices the rows last passed to SetRows against the new capacity.
    /// </summary>
    partial void OnCapacityChanged(int value)
    {
        Apply();
    }

    public void SetRows(System.Collections.Generic.IReadOnlyList<WorkspaceOrderRow> rows)
    {
        _all = rows;
        Apply();
    }

    private void Apply()
    {
        // A negative capacity is treated as 0.
        int cap = System.Math.Max(0, Capacity);
        // With 7 rows and a capacity of 5, 4 rows show and "more" reports 3, because the more line
        // takes the last slot. Exactly 5 rows fill all 5 slots with no more line. A capacity of 0
        // shows nothing and reports every row as more.
        int shown = _all.Count <= cap ? _all.Count : System.Math.Max(0, cap - 1);
        int more = _all.Count - shown;

        // Rows is only rebuilt when the visible prefix changes, so an unchanged push raises no
        // collection events.
        if (!SameRows(shown))
        {
            Rows.Clear();
            foreach (WorkspaceOrderRow row in System.Linq.Enumerable.Take(_all, shown))
            {
                Rows.Add(row);
            }
        }

        HasMore = more > 0;
        // Always present at identical height (a strut) so the host's row never
        // renders a text-shaped gap — the caption is merely toggled.
        MoreText = more > 0 ? _localization.Format("mobile.workspace.more", more) : " ";
        IsEmpty = _all.Count == 0;
    }

    private bool SameRows(int shown)
    {
        if (Rows.Count != shown)
        {
            return false;
        }

        for (int i = 0; i < shown; i++)
        {
            // The records compare by value, so a re-sent row with equal fields counts as the same.
            if (Rows[i] != _all[i])
            {
                return false;
            }
        }

        return true;
    }
}

/// <summary>One order line in a workspace list.</summary>
public sealed record WorkspaceOrderRow(
    System.Guid OrderId,
    string Number,
    string Place,
    string Detail,
    string Time,
    bool IsLate,
    bool IsHighlighted)
{
    public bool HasPlace => Place.Length > 0;
}
