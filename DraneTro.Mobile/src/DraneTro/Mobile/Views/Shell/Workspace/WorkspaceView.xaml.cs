using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Base;
using System.ComponentModel;

namespace DraneTro.Mobile.Views.Shell.Workspace;

/// <summary>
/// 작업대 탭 본문. 상단 바·주방 타일·합계 줄·목록·주문 바구니를 문서형 레이아웃으로 쌓는다.
/// 본문 높이는 각 줄의 자연 높이와 목록의 최소 높이를 합친 값으로 맞추되, 화면 높이보다 작아지지 않는다.
/// 화면이 넓으면(720 이상 & 가로) 주방 타일과 합계 줄, 목록과 주문 바구니가 각각 2열로 놓인다.
/// 배치는 넓음 여부가 바뀌거나 주방 타일·주문 바구니 노출, 주문 데이터 유무가 바뀔 때만 다시 쌓는다.
/// </summary>
public partial class WorkspaceView : BaseShellView<WorkspaceViewModel>, IWorkspaceView
{
    /// <summary>이 폭 이상이면 목록과 주문 바구니를 2열로 놓는다.</summary>
    private const double WideMinWidth = 720;

    private INotifyPropertyChanged? _observed;
    private Size _viewport;
    /// <summary>
    /// This is null until the first layout, so the first unforced ApplyLayout always places the
    /// rows.
    /// </summary>
    private bool? _isWide;

    protected override bool KeepsInHost => true;

    public WorkspaceView()
    {
        InitializeComponent();
        // Both panels report row height changes, because a panel's minimum height feeds the body
        // height computed in FitToViewport.
        PrimaryPanel.RowHeightChanged += OnRowHeightChanged;
        SecondaryPanel.RowHeightChanged += OnRowHeightChanged;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // The old view model is unsubscribed before the new one is hooked. Otherwise a replaced
        // context would keep rebuilding this view's layout.
        if (_observed is not null) _observed.PropertyChanged -= OnViewModelPropertyChanged;
        _observed = BindingContext as INotifyPropertyChanged;
        if (_observed is not null) _observed.PropertyChanged += OnViewModelPropertyChanged;
        ApplyLayout(force: true);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Zero sizes are ignored, so _viewport keeps the last real size and
        // ApplyLayout/FitToViewport still bail out before the first real allocation.
        if (width <= 0 || height <= 0) return;
        _viewport = new Size(width, height);
        ApplyLayout(force: false);
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // 주방 타일·주문 바구니 노출과 주문 데이터 유무만 배치를 바꾼다 — 갱신마다 다시 만들지 않는다.
        if (e.PropertyName is nameof(WorkspaceViewModel.ShowKitchen)
                or nameof(WorkspaceViewModel.HasSecondary)
                or nameof(WorkspaceViewModel.HasOrderData))
            Dispatcher.Dispatch(() => ApplyLayout(force: true));
    }

    /// <summary>목록의 행 높이가 바뀌면 본문 높이를 다시 맞춘다.</summary>
    private void OnRowHeightChanged(object? sender, EventArgs e)
        => Dispatcher.Dispatch(FitToViewport);

    private void ApplyLayout(bool force)
    {
        if (_viewport.Width <= 0 || BindingContext is not WorkspaceViewModel vm) return;
        // Width alone is not enough. A portrait tablet of 800 by 1200 stays narrow because it is
        // not wider than it is tall.
        bool wide = _viewport.Width >= WideMinWidth && _viewport.Width > _viewport.Height;
        // A size change that keeps the same wide/narrow mode only refits the height. The rows are
        // rebuilt only when the mode flips or a caller forces it.
        if (!force && wide == _isWide) { FitToViewport(); return; }
        _isWide = wide;
        if (!vm.HasOrderData) PlaceNoAccess();
        else if (wide) PlaceWide(vm.ShowKitchen, vm.HasSecondary);
        else PlaceNarrow(vm.ShowKitchen, vm.HasSecondary);
        FitToViewport();
    }

    /// <summary>좁은 화면: 상단 바 → (주방 타일) → 합계 줄 → 목록 → (주문 바구니) 순의 세로 문서.</summary>
    private void PlaceNarrow(bool kitchen, bool secondary)
    {
        var rows = new RowDefinitionCollection { Auto() };            // 상단 바
        Put(HeaderBar, 0, 0, 1);
        if (kitchen) { rows.Add(Auto()); Put(KitchenTile, rows.Count - 1, 0, 1); }
        rows.Add(Auto());                                              // 합계 줄
        Put(StatsRow, rows.Count - 1, 0, 1);
        rows.Add(Star());                                              // 목록
        Put(PrimaryHost, rows.Count - 1, 0, 1);
        if (secondary) { rows.Add(Star()); Put(SecondaryHost, rows.Count - 1, 0, 1); }
        Board.ColumnDefinitions = new ColumnDefinitionCollection { new(GridLength.Star) };
        Board.RowDefinitions = rows;
        // NoAccessState still needs a cell. It is parked in row 0 and hidden by its HasNoOrderData
        // binding.
        Put(NoAccessState, 0, 0, 1);
    }

    /// <summary>넓은 화면: 상단 바 다음 줄에 주방 타일(좌) · 합계 줄(우), 그 다음 줄에 목록(좌) · 주문 바구니(우).</summary>
    private void PlaceWide(bool kitchen, bool secondary)
    {
        Board.ColumnDefinitions = new ColumnDefinitionCollection { new(GridLength.Star), new(GridLength.Star) };
        Board.RowDefinitions = new RowDefinitionCollection { Auto(), Auto(), Star() };
        Put(HeaderBar, 0, 0, 2);
        if (kitchen) { Put(KitchenTile, 1, 0, 1); Put(StatsRow, 1, 1, 1); }
        else Put(StatsRow, 1, 0, 2);
        if (secondary) { Put(PrimaryHost, 2, 0, 1); Put(SecondaryHost, 2, 1, 1); }
        else Put(PrimaryHost, 2, 0, 2);
        // NoAccessState is parked in row 0 here as well, where its binding keeps it hidden.
        Put(NoAccessState, 0, 0, 1);
    }

    private void PlaceNoAccess()
    {
        Board.ColumnDefinitions = new ColumnDefinitionCollection { new(GridLength.Star) };
        // With no order data there are only two rows: the header and the notice, which fills the
        // rest of the screen.
        Board.RowDefinitions = new RowDefinitionCollection { Auto(), Star() };
        Put(HeaderBar, 0, 0, 1);
        Put(NoAccessState, 1, 0, 1);
    }

    /// <summary>
    /// 본문 높이 = 상단 바 + 주방 타일 + 합계 줄 + 목록·주문 바구니의 최소 높이 + 줄 간격 + 여백.
    /// 넓은 화면에서는 나란히 놓인 두 칸 중 큰 쪽을, 좁은 화면에서는 모두 더한 값을 쓴다.
    /// 주문 데이터가 없거나 콘텐츠가 화면보다 작으면 화면 높이를 쓴다.
    /// </summary>
    private void FitToViewport()
    {
        if (_viewport.Height <= 0 || BindingContext is not WorkspaceViewModel vm) return;
        double height = _viewport.Height;
        if (vm.HasOrderData)
        {
            // 좁은 화면(세로 배치)에서는 모든 줄이 위아래로 쌓이고, 넓은 화면(2열)에서는
            // 주방 타일·합계 줄, 목록·주문 바구니가 각각 한 줄에 나란히 놓인다.
            double width = _viewport.Width - Board.Padding.HorizontalThickness;
            // In wide mode each side-by-side cell gets half the width minus the gap. For example,
            // a 1000 viewport minus 32 of padding gives 968, and (968 - 12) / 2 = 478 per column.
            double column = _isWide == true ? (width - Board.ColumnSpacing) / 2 : width;
            double header = Measure(HeaderBar, width);
            double kitchen = vm.ShowKitchen ? Measure(KitchenTile, column) : 0;
            double stats = Measure(StatsRow, column);
            // The list rows are star-sized, so they add only their minimum height here. Any extra
            // screen height goes to them.
            double panels = PrimaryPanel.MinimumHeight;
            double secondary = vm.HasSecondary ? SecondaryPanel.MinimumHeight : 0;
            int rowGaps = 1 + (vm.ShowKitchen ? 1 : 0) + (vm.HasSecondary ? 1 : 0);
            double content = _isWide == true
                ? header + Math.Max(kitchen, stats) + Math.Max(panels, secondary) + 2 * Board.RowSpacing
                : header + kitchen + stats + panels + secondary + rowGaps * Board.RowSpacing;
            height = Math.Max(height, content + Board.Padding.VerticalThickness); // 화면보다 작아지지 않게 한다(화면보다 클 때만 본문 스크롤)
        }
        // The 0.5 tolerance keeps a re-measure that lands on almost the same height from setting
        // HeightRequest again, which would trigger another layout pass.
        if (Math.Abs(Board.HeightRequest - height) > 0.5) Board.HeightRequest = height; // 같은 높이로 다시 배치하지 않게
    }

    /// <summary>주어진 폭에서 뷰의 자연 높이를 잰다.</summary>
    private static double Measure(IView view, double width)
        => view.Measure(width, double.PositiveInfinity).Height;

    private static void Put(BindableObject view, int row, int column, int columnSpan)
    {
        Grid.SetRow(view, row);
        Grid.SetColumn(view, column);
        Grid.SetColumnSpan(view, columnSpan);
    }

    private static RowDefinition Auto() => new(GridLength.Auto);
    private static RowDefinition Star() => new(GridLength.Star);

    /// <summary>View→ViewModel 구독과 목록 이벤트 구독을 풀어 참조 사슬을 끊는다.</summary>
    protected override void Dispose(bool disposing)
    {
        if (_observed is not null)
        {
            _observed.PropertyChanged -= OnViewModelPropertyChanged;
            _observed = null;
        }
        // These handlers are detached so the panels hold no reference back to this view after
        // disposal.
        PrimaryPanel.RowHeightChanged -= OnRowHeightChanged;
        SecondaryPanel.RowHeightChanged -= OnRowHeightChanged;
        base.Dispose(disposing);
    }
}
