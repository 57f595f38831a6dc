/*
 * Expected order is WarmUpAsync, then SetShellContent, then ReleaseHiddenViews once the view is
 * deactivated.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Base
{
    public interface IShellHost
    {
        void SetShellContent(View content);
        Task WarmUpAsync(View view, Func<Task<bool>>? beforeLayout = null);
        void ReleaseHiddenViews();
    }
}
