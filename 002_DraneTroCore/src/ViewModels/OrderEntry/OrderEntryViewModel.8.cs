using System;
using System.Linq;
using DraneTro.Core.Auth;
using DraneTro.Core.Chat;
using DraneTro.Core.Domain.Orders;
using DraneTro.Core.Domain.Orders.OrderListener;
using DraneTro.Core.Reporting;
using DraneTro.Lib.FHService;
using DraneTro.Lib.ImageBank;
using DraneTro.Lib.Kitchens;
using DraneTro.Lib.Messages;
using DraneTro.Lib.Orders;
using DraneTro.Lib.Printing;
using DraneTro.Lib.PrintTemplates;
using DraneTro.Lib.Tables;
using DraneTro.Lib.Terminology;
using DraneTro.Lib.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Printing;
using DraneTro.Lib.Printing.Models;
using DraneTro.Lib.Stations;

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
    partial void OnTableNumberTextChanged(string? value)
    {
        if (value == null) value = "";

        // Empty text is stored as null on the course. Other text is trimmed, but the comparison
        // uses the untrimmed value.
        if(!value.Equals(CurrentCourse.TableNumber))
            CurrentCourse.TableNumber = value.Equals("") ? null : value.Trim();

        var tabs = TabsOfTable;
        Tab[]? items;

        if(value.Equals(""))
        {
            items = null;
            PagerTabsPicker = [];
        }
        else
        {
            // Only tabs with a real pager count: null and zero pagers are dropped, and each pager
            // number appears once, in ascending order, so the picker holds no duplicates.
            items =
                tabs?
                .Where(t => t.LivePagerNumber != null && t.LivePagerNumber.Value != 0)
                .DistinctBy(t => t.LivePagerNumber)
                .OrderBy(t => t.LivePagerNumber)
                .ToArray();

            PagerTabsPicker =
                items?.Select(t => (t.LivePagerNumber!.Value, $"{t.LivePagerNumber!.Value}"))?.ToArray() ?? [];
        }

        // Without any paged tab there is nothing to take pager, guests or ready time from, so
        // every dependent field is reset and preview mode is left before returning.
        if (items == null || items.Length == 0)
        {
            PagerText = "";
            CheckGuestsText = "0";
            CheckGuestsHasValue = false;
            ReadyByTime = NoTime;
            _manualReadyTime = null;
            IsPreviewMode = false;
            OnDataChanged();
            return;
        }

            
        // Prefer the tab whose live pager equals the pager already stored on the course, so
        // re-entering the same table keeps the current pager instead of jumping to another one.
        var pagerDuplicate = items.FirstOrDefault(g => g.LivePagerNumber == CurrentCourse.CheckModPagerNumber.ToInt32());

        Tab? pager;

        if (pagerDuplicate != null)
        {
            pager = pagerDuplicate;
        }
        else
        {
            // With no exact match, pick the tab whose pager is numerically closest to the stored
            // one. For example, stored 7 with pagers 3, 9 and 12 gives 9 (distance 2). items is
            // non-empty here, so FirstOrDefault never yields null.
            var temp = items.Select(
                i => new { Distance = Math.Abs(CurrentCourse.CheckModPagerNumber.ToInt32() - i.LivePagerNumber!.Value), Tab = i })
                .OrderBy(v => v.Distance)
                .FirstOrDefault()!.Tab;

            pager = temp;
        }

        // The D2 format pads to two digits, e.g. 5 becomes "05". The pager handler parses this
        // back with NumberStyles.None, which accepts the leading zero.
        PagerText = $"{pager.LivePagerNumber:D2}";

        CheckGuestsText = $"{items.Sum(i => i.GuestCount ?? 0)}";
        // This is true only when the first tab in pager order has guests above zero. Other tabs
        // with guests are not looked at, unlike the sum on the line above.
        CheckGuestsHasValue = items.Select(t => t.GuestCount ?? 0).ToArray() is [> 0, ..];

        // If the chosen pager is the selected tab's own pager, the field is cleared so that it
        // shows only a pager from another tab.
        if (SelectedTab.LivePagerNumber?.ToString("D2") is { } selected && PagerText.Equals(selected))
        {
            PagerText = "";
        }

        ReadyByTime = SelectedTabReadyTime();
        
        OnDataChanged();
    }
    [ObservableProperty]
    public partial string? PagerText { get; set; } = "";
    partial void OnPagerTextChanged(string? value)
    {
        if (value == null) value = "";

        if (string.IsNullOrWhiteSpace(value))
        {
            CheckPagerCtl.IsEnabled = false;
            VM.CurrentCourse.CheckModPagerNumber = null;
        }
        else
        {
            CheckPagerCtl.IsEnabled = true;
            // NumberStyles.None rejects signs, spaces and separators, and ushort caps the value at
            // 65535. Any other text stores null while the control stays enabled.
            VM.CurrentCourse.CheckModPagerNumber =
                ushort.TryParse(value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var pagerNumber)
                    ? pagerNumber
                    : null;
        }
 
    }
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(StepCheckGuestsDownCommand), nameof(StepCheckGuestsUpCommand))]
    public partial string CheckGuestsText { get; set; } = "0";
    partial void OnCheckGuestsTextChanged(string value)
    {
        if (value == null) value = "";

        // A "0" written while no tab has guests is the reset value, not a user edit, so no tab
        // counts are touched.
        if (CheckGuestsHasValue == false && value.Equals("0")) return;

        // Text that does not parse is treated as zero guests, which removes every counted guest
        // below.
        var parsedValue = int.TryParse(value, out var count) ? count : 0;

        var tabCount = Tabs.Where(t => t.GuestCount != null).Sum(t => t.GuestCount!.Value);

        if (parsedValue > tabCount)
        {
            var deltaTab = parsedValue - tabCount;

            // Any increase goes entirely to the selected tab. A null count starts at the increase,
            // e.g. tabs totalling 4 with input 6 give the selected tab 2 more.
            if (SelectedTab.GuestCount == null && deltaTab > 0)
                SelectedTab.GuestCount = deltaTab;
            else if (SelectedTab.GuestCount != null)
                SelectedTab.GuestCount += deltaTab;
        }
        else if (parsedValue < tabCount)
        {
            var deltaTab = tabCount - parsedValue;

            // Decreases are taken from the largest counts first. For example, tabs of 5 and 2 cut
            // by 6 become 0 and 1.
            var countedTabs = Tabs.Where(t => t.GuestCount != null).OrderByDescending(t => t.GuestCount).ToList();

            foreach (var t in countedTabs)
            {
                var dec = Math.Min(deltaTab, t.GuestCount!.Value);

                t.GuestCount -= dec;

                deltaTab -= dec;

                if (deltaTab <= 0) break;
            }

            // Counts that reach zero go back to null, so the check below treats them the same as
            // tabs that never had guests.
            var zeroTabs2 = Tabs.Where(tt => tt.GuestCount != null && tt.GuestCount.Value <= 0).ToList();

            foreach (var t in zeroTabs2) t.GuestCount = null;

        }

        CheckGuestsHasValue = Tabs.Any(t => t.GuestCount != null);
    }
    [ObservableProperty]
    public partial bool ReadyByEnabled { get; set; }
    partial void OnReadyByEnabledChanged(bool value)
    {
    }
    [ObservableProperty]
    public partial bool ReadyByIsRelative { get; set; }
    partial void OnReadyByIsRelativeChanged(bool value)
    {
    }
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
    partial void OnCheckModSearchChanged(string value)
    {
        if (value == null) value = "";

        // This keeps the same rule as the table number: empty becomes null and other text is
        // trimmed.
        if(!value.Equals(CurrentCourse.CheckModSearch))
            CurrentCourse.CheckModSearch = value.Equals("") ? null : value.Trim();
    }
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
    partial void OnIsPreviewModeChanged(bool value)
    {
        // Every preview-dependent flag is notified by the attribute above. Entering or leaving
        // preview is handed off here.
        ShellPreviewEnter(value);
    }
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
