using DraneTro.Mobile.ViewModels.Shell.Workspace;

namespace DraneTro.Mobile.Views.Shell.Workspace;

/// <summary>One dashboard card list panel. Its rows stack is
/// <c>VerticalOptions="Start"</c>, so it takes only the height its rows
/// need (floored by the title and <see cref="MinimumHeight"/>) and the
/// dashboard packs consecutive panels against each other.</summary>
public partial class WorkspacePanelView : ContentView
{
    const double EstimatedRowHeight = 36;
    public const int MinimumRows = 2;

    /// <summary>
    /// Holds the estimate until a populated rows stack has been measured.
    /// </summary>
    double _rowHeight = EstimatedRowHeight;

    public WorkspacePanelView()
    {
        InitializeComponent();
        RowsHost.SizeChanged += (_, _) => PushCapacity();
        RowsStack.SizeChanged += (_, _) => MeasureRowHeight();
    }

    /// <summary>Floor height of the panel: the panel's height minus the
    /// rows host's height is the title band, then two rows.</summary>
    public double MinimumHeight =>
        (Height > 0 && RowsHost.Height >= 0 ? Height - RowsHost.Height : 72)
        + MinimumRows * _rowHeight + (MinimumRows - 1) * RowsStack.Spacing;

    /// <summary>Raised once the real row height is measured so the
    /// dashboard can re-run its column layout.</summary>
    public event EventHandler? RowHeightChanged;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // A new panel object has no capacity yet, so it is pushed as soon as it is bound.
        PushCapacity();
    }

    void MeasureRowHeight()
    {
        // The rows stack has no height constraint (dashboard rows are
        // unconstrained), so its own extent over its one-row pitch is the
        // real row height.
        int n = RowsStack.Children.Count;
        if (n == 0 || RowsStack.Height <= 0)
            return;
        // Removes the n-1 gaps and averages the rest: 3 rows at 120 high with spacing 6 measure 36
        // each.
        double measured = (RowsStack.Height - (n - 1) * RowsStack.Spacing) / n;
        // Changes under half a unit are ignored, so sub-pixel jitter does not re-push capacity or
        // re-run the dashboard layout.
        if (measured <= 0 || Math.Abs(measured - _rowHeight) < 0.5)
            return;
        _rowHeight = measured;
        PushCapacity();
        RowHeightChanged?.Invoke(this, EventArgs.Empty);
    }

    void PushCapacity()
    {
        if (BindingContext is not WorkspaceListPanel panel
            || RowsHost.Height <= 0)
            return;
        double spacing = RowsStack.Spacing;
        // Rows plus gaps fit when n*row + (n-1)*spacing <= host height, so adding one spacing to
        // both sides gives the count: host 120, row 36, spacing 6 fits floor(126/42) = 3 rows.
        panel.Capacity = Math.Max(0,
            (int)Math.Floor((RowsHost.Height + spacing) / (_rowHeight + spacing)));
    }
}
