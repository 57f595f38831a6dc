/*
 * Hosts a web view whose page the view model drives: Load and RunScriptAsync move source changes
 * and script calls onto the main thread, navigation events ask the view model whether a URL may
 * load and report each load's outcome, and disposal detaches those handlers and blanks the page
 * before disconnecting the platform handler.
 */
using DraneTro.Mobile.ViewModels.Shell.Kds;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Kds;

public partial class KdsView : BaseShellView<KdsViewModel>, IKdsView
{
    private const string Blank = "about:blank";

    public KdsView()
    {
        InitializeComponent();
        Web.HandlerChanging += OnWebHandlerChanging;
    }

    // Loads the live screen URL. BeginInvokeOnMainThread (fire-and-forget):
    // setting `Web.Source` must happen on the main thread.
    public void Load(string url) =>
        MainThread.BeginInvokeOnMainThread(() => Web.Source = new UrlWebViewSource { Url = url });

    /// <summary>
    /// Unlike Load, this can be awaited, and its task completes with the script's result string.
    /// </summary>
    public Task<string> RunScriptAsync(string script) =>
        MainThread.InvokeOnMainThreadAsync(() => Web.EvaluateJavaScriptAsync(script));

    // Cancels any navigation the view model does not allow.
    private void OnNavigating(object? sender, WebNavigatingEventArgs e)
    {
        if (BindingContext is KdsViewModel vm && !vm.ShouldLoad(e.Url))
        {
            e.Cancel = true;
        }
    }

    private void OnNavigated(object? sender, WebNavigatedEventArgs e)
    {
        if (BindingContext is KdsViewModel vm)
        {
            // Cancelled, timed-out or failed navigations all report false here.
            vm.OnPageLoaded(e.Url, e.Result == WebNavigationResult.Success);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // With no view model bound, the origin passed is null.
            StopPage((BindingContext as KdsViewModel)?.WebOrigin);
        }

        base.Dispose(disposing);
    }

    private void StopPage(string? origin)
    {
        Web.Navigating -= OnNavigating;
        Web.Navigated -= OnNavigated;
        // The events are detached first, so this blank navigation is neither vetoed by ShouldLoad
        // nor reported to OnPageLoaded.
        Web.Source = new UrlWebViewSource { Url = Blank };
        Web.Handler?.DisconnectHandler();
    }

    private void OnWebHandlerChanging(object? sender, HandlerChangingEventArgs e)
    {
    }
}
