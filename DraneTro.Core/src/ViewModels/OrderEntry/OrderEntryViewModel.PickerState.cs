using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    /// <summary>Open/close the order-type picker. The dropdown and sheet flags both
    /// follow this flag, so they always match the panel state.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsOrderTypeDropdownOpen), nameof(IsOrderTypeSheetOpen),
        nameof(IsSelectDropdownOpen), nameof(ShownOrderTypes))]
    public partial bool OrderTypePickerOpen { get; set; }
    /// <summary>Header squeeze flag. While true, the summary block hides;
    /// <c>IsSummaryVisible</c> is the accessor that follows it.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsSummaryVisible))]
    public partial bool IsHeightSqueezed { get; set; }
    [ObservableProperty]
    public partial string? TableNumberText { get; set; } = "";
    [ObservableProperty]
    public partial string? PagerText { get; set; } = "";
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(StepCheckGuestsDownCommand), nameof(StepCheckGuestsUpCommand))]
    public partial string CheckGuestsText { get; set; } = "0";
    [ObservableProperty]
    public partial bool ReadyByEnabled { get; set; }
    [ObservableProperty]
    public partial bool ReadyByIsRelative { get; set; }
    /// <summary>The ready-by time of day before one is picked.</summary>
    private static readonly TimeSpan NoTime = TimeSpan.Zero;
    [ObservableProperty]
    public partial TimeSpan ReadyByTime { get; set; } = NoTime;
    [ObservableProperty]
    public partial int ReadyByMinutes { get; set; }
    [ObservableProperty]
    public partial bool MoreMenuOpen { get; set; }
    [ObservableProperty]
    public partial bool CheckModPickerOpen { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(NoCheckModResults))]
    public partial bool CheckModPickerLoading { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(NoCheckModResults))]
    public partial string? CheckModPickerError { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(NoCheckModResults))]
    public partial string CheckModSearch { get; set; } = "";
    [ObservableProperty, NotifyPropertyChangedFor(
        nameof(CanApply), nameof(CanPay),
        nameof(IsApplyVisible), nameof(IsPayVisible), nameof(IsMoreVisible),
        nameof(PreviewExitLabel),
        nameof(IsLineListVisible), nameof(IsSelectorsBarVisible),
        nameof(IsPreviewSelectorsVisible), nameof(IsDeliveryClientVisible),
        nameof(IsPagerVisible), nameof(IsFieldsBarVisible), nameof(IsPreviewPagerBarVisible),
        nameof(IsTabAddVisible), nameof(PreviewTableLabel), nameof(PreviewPagerLabel),
        nameof(HasPreviewPager), nameof(CanAddCourse))]
    public partial bool IsPreviewMode { get; set; }
    [ObservableProperty]
    public partial bool TabRenameOpen { get; set; }
    /// <summary>The rename text typed into the tab rename input.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanConfirmTabRename))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmTabRenameCommand))]
    public partial string TabRenameText { get; set; } = "";
    [ObservableProperty, NotifyPropertyChangedFor(
        nameof(IsTableDropdownOpen), nameof(IsTableSheetOpen),
        nameof(IsSelectDropdownOpen), nameof(ShownTableRooms))]
    public partial bool TablePickerOpen { get; set; }
    
    /// <summary>True while a Submit / Pay round-trip is in flight. Apply, Pay and
    /// add-course availability follow it, so a second submission can't be fired
    /// while the first is pending.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanApply), nameof(CanPay), nameof(CanAddCourse))]
    public partial bool IsSubmitting { get; set; }
    [ObservableProperty]
    public partial string? SubmitError { get; set; }
    [ObservableProperty]
    public partial string? SubmitNotice { get; set; }
    [ObservableProperty]
    public partial bool CourierTenderPickerOpen { get; set; }
}
