using System;
using System.Threading.Tasks;
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage, IShellHost, IHorizontalSwipeTarget
{
    /// <summary>
    /// Folds the sidebar panel's clip from one width to another while the
    /// section column follows its right edge, then commits the panel and
    /// slot widths and settles the section once it has caught up.
    /// </summary>
    private void FoldSidebarPanel(double height, double from, double to, double slotTo)
    {
        Dispatcher.Dispatch(() =>
            new Animation(v =>
            {
                _panelClip.Rect = new Rect(0, 0, v, height);
                // Section starts one unit right of the clip edge.
                _sectionLeft = v + 1;
                SectionColumn.TranslationX = v + 1 - SectionColumn.X;
            }, from, to, Easing.CubicOut, null)
            .Commit(this, FoldAnimation, 16, FoldAnimationMs, null, (_, cancelled) =>
            {
                // A cancelled fold leaves widths untouched; only a fold that runs to the end
                // commits them.
                if (cancelled) return;
                SidebarPanel.WidthRequest = to;
                _panelClip.Rect = Unclipped;
                PinnedSidebarSlot.WidthRequest = slotTo;
                // Settle only when the column has reached the slot edge within half a unit;
                // otherwise it has not caught up yet.
                if (Math.Abs(SectionColumn.X - slotTo) < 0.5)
                    SettleSection();
            }));
    }

    /// <summary>
    /// Folds a pinned panel between its rail and expanded widths. Folding in starts at once; folding
    /// out first widens the panel and its slot behind a clip at the old width, and the fold is queued
    /// until the section column has been laid out at the new width.
    /// </summary>
    private void AnimateFold(bool rail)
    {
        var slotTo = rail ? PinnedRailWidth : PinnedExpandedWidth;
        var from = SidebarPanel.Width > 0 ? SidebarPanel.Width : SidebarPanel.WidthRequest;
        var to = slotTo - 1;
        var height = SidebarPanel.Height > 0 ? SidebarPanel.Height : Height;
        // The column is held where it stands until the fold moves it.
        _sectionLeft = SectionColumn.X;
        if (rail)
        {
            FoldSidebarPanel(height, from, to, slotTo);
            return;
        }

        _panelClip.Rect = new Rect(0, 0, from, height);
        SidebarPanel.WidthRequest = to;
        PinnedSidebarSlot.WidthRequest = slotTo;
        _pendingFold = () => FoldSidebarPanel(height, from, to, slotTo);
    }

    /// <summary>
    /// Binds <see cref="_sidebarSettled"/> for the whole slide. This tail
    /// never nulls a slot out from under a newer slide's scope.
    /// </summary>
    private void BeginSidebarSlide(bool open, double width)
    {
        var settled = new TaskCompletionSource();
        // Release any earlier slide's waiters before replacing the field, so an interrupted slide
        // never leaves them hanging.
        _sidebarSettled?.TrySetResult();
        _sidebarSettled = settled;
        Dispatcher.Dispatch(async () =>
        {
            await Task.WhenAll(
                SidebarPanel.TranslateToAsync(open ? 0d : -width, 0d, SidebarAnimationMs, Easing.CubicOut),
                SidebarBackdrop.FadeToAsync(open ? BackdropOpacity : 0d, SidebarAnimationMs, Easing.CubicOut));
            SidebarBackdrop.IsVisible = open;
            SidebarPanel.InputTransparent = !open;
            // Release waiters only after a short delay that follows the visibility and input
            // changes.
            Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(32), () =>
            {
                // Clear the field only when this slide still owns it; a newer BeginSidebarSlide
                // may already have replaced it, and nulling that would lose its wait.
                if (_sidebarSettled == settled) _sidebarSettled = null;
                settled.TrySetResult();
            });
        });
    }
}
