using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// A vertical stack that coordinates drag-reordering with hold-to-drag, for the Order Entry check. A row that is
/// a surface (<see cref="IsRowSurfaceProperty"/>) is registered by its platform view, so a touch can be checked
/// against it; once a hold on a row fires, the row comes here to start the drag, move the row and drop it.
///
/// The XAML supplies the command bindings, so this type holds no view-model reference: <see cref="IsReorderEnabled"/>
/// is bound to the view-model, and the commands are delegated to it.
/// </summary>
public class ReorderStackLayout : VerticalStackLayout
{
    /// <summary>
    /// Off by default, so a list with no binding never lifts a row on hold; TryBeginReorder checks
    /// it before asking the command.
    /// </summary>
    public static readonly BindableProperty IsReorderEnabledProperty =
        BindableProperty.Create(nameof(IsReorderEnabled), typeof(bool), typeof(ReorderStackLayout), false, BindingMode.OneWay);

    /// <summary>
    /// Receives the held row as its parameter, and must mark that row as the reorder target for the
    /// drag to count as begun.
    /// </summary>
    public static readonly BindableProperty BeginReorderCommandProperty =
        BindableProperty.Create(nameof(BeginReorderCommand), typeof(ICommand), typeof(ReorderStackLayout), null, BindingMode.OneWay);

    /// <summary>
    /// Receives the signed number of places the row moved, never zero.
    /// </summary>
    public static readonly BindableProperty DropCommandProperty =
        BindableProperty.Create(nameof(DropCommand), typeof(ICommand), typeof(ReorderStackLayout), null, BindingMode.OneWay);

    public static readonly BindableProperty EndReorderCommandProperty =
        BindableProperty.Create(nameof(EndReorderCommand), typeof(ICommand), typeof(ReorderStackLayout), null, BindingMode.OneWay);

    public bool IsReorderEnabled
    {
        get => (bool)GetValue(IsReorderEnabledProperty);
        set => SetValue(IsReorderEnabledProperty, value);
    }

    public ICommand BeginReorderCommand
    {
        get => (ICommand)GetValue(BeginReorderCommandProperty);
        set => SetValue(BeginReorderCommandProperty, value);
    }

    public ICommand DropCommand
    {
        get => (ICommand)GetValue(DropCommandProperty);
        set => SetValue(DropCommandProperty, value);
    }

    public ICommand EndReorderCommand
    {
        get => (ICommand)GetValue(EndReorderCommandProperty);
        set => SetValue(EndReorderCommandProperty, value);
    }

    /// <summary>
    /// Tells the view-model that the drag is over.
    /// </summary>
    internal void EndReorder()
    {
        // A null or refusing command leaves the view-model untouched, so the drag simply ends
        // without notice.
        if (EndReorderCommand is { } end && end.CanExecute(null)) end.Execute(null);
    }

    /// <summary>
    /// Asks the view-model to start the drag on <paramref name="row"/>, and reports whether it took. Nothing is
    /// asked when reordering is off (<see cref="IsReorderEnabled"/>) or the command refuses the row, so the finger
    /// stays with the scroll. The result is read back from the row itself — the command is void, so it cannot
    /// carry the answer.
    /// </summary>
    internal bool TryBeginReorder(object row)
    {
        // A null row would reach CanExecute as "no parameter", which a command may accept, so it
        // is turned away here.
        if (!IsReorderEnabled || row is null) return false;
        if (BeginReorderCommand is not { } begin || !begin.CanExecute(row)) return false;
        begin.Execute(row);
        // Only a row implementing ICheckRow can report back; any other row is never picked even if
        // the command ran.
        return IsPicked(row);
    }

    /// <summary>
    /// Whether the view-model actually started the drag on it — read back after asking: the command is void, so
    /// this is the only way to know whether a held row lifted.
    /// </summary>
    internal static bool IsPicked(object row) => row is ICheckRow surface && surface.IsReorderTarget;

    /// <summary>
    /// Hands a tap on a row to its view-model. Only a course separator answers a tap; every other row takes none.
    /// </summary>
    internal static void TapRow(object row)
    {
        // Rows of any other type are ignored silently, so a tap on them falls through with no
        // command run.
        if (row is not CourseSeparatorRow separator) return;
        var tap = separator.TapCommand;
        if (tap.CanExecute(null)) tap.Execute(null);
    }

    /// <summary>
    /// Drops the dragged row <paramref name="delta"/> places from where it started; a zero move asks nothing.
    /// </summary>
    internal void Drop(int delta)
    {
        // A zero move is a drop back in place, so the view-model is not asked to reorder anything.
        if (delta == 0) return;
        if (DropCommand is { } drop && drop.CanExecute(delta)) drop.Execute(delta);
    }

    // Each registered surface, keyed by its platform view, so IsSurface can tell whether a touch landed on one.
    // Weak keys: a surface lives exactly as long as the row that holds it, so registration cannot keep a
    // removed row — and its view-model rows — reachable.
    private static readonly ConditionalWeakTable<object, object> Surfaces = new();

    public static readonly BindableProperty IsRowSurfaceProperty =
        BindableProperty.CreateAttached("IsRowSurface", typeof(bool), typeof(ReorderStackLayout), false, propertyChanged: OnIsRowSurfaceChanged);

    public static bool GetIsRowSurface(BindableObject view) => (bool)view.GetValue(IsRowSurfaceProperty);
    public static void SetIsRowSurface(BindableObject view, bool value) => view.SetValue(IsRowSurfaceProperty, value);

    private static void OnIsRowSurfaceChanged(BindableObject b, object o, object n)
    {
        // Setting the property back to false neither unregisters nor unhooks; only a true value
        // registers.
        if (b is not View view || n is not true) return;
        Register(view);
        // The platform view does not exist until the view gets a handler, which on a row-template is not yet.
        view.HandlerChanged += (_, _) => Register(view);
    }

    private static void Register(View view)
    {
        // AddOrUpdate, not Add: Register runs again on every handler change and must not throw on
        // a platform view already present.
        if (view.Handler?.PlatformView is { } platform) Surfaces.AddOrUpdate(platform, view);
    }

    /// <summary>
    /// Whether a touch's native view is a registered reorder surface.
    /// </summary>
    internal static bool IsSurface(object platformView) => Surfaces.TryGetValue(platformView, out _);
}
