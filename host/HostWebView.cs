// Stands in for the platform's web view (a renderer, which is not rebuilt): the handler the host gives each WebView
// that joins the window. A Source set raises Navigating and, unless that is cancelled, Navigated with Success, as a
// page load would; nothing is fetched or drawn. EvaluateJavaScriptAsync runs the script in Jint with a localStorage
// (setItem, getItem, removeItem) kept per origin of the page loaded, and answers its value as a string, as the
// platform does.
using Jint;
using Microsoft.Maui;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace DraneTro.Host;

public sealed class HostWebView : ViewHandler<IWebView, object>, IWebViewDelegate
{
    /// <summary>Each origin's localStorage, shared by the app's web views as a device's web storage is.</summary>
    public static readonly Dictionary<string, Dictionary<string, string>> LocalStorage = [];

    static readonly PropertyMapper<IWebView, HostWebView> Mapper = new() { [nameof(IWebView.Source)] = MapSource };

    static readonly CommandMapper<IWebView, HostWebView> Commands = new()
    {
        [nameof(IWebView.EvaluateJavaScriptAsync)] = MapEvaluateJavaScriptAsync,
    };

    string _origin = "";

    public HostWebView(IMauiContext context) : base(Mapper, Commands) => SetMauiContext(context);

    protected override object CreatePlatformView() => new();

    static void MapSource(HostWebView handler, IWebView web) => web.Source?.Load(handler);

    // The page loads after its source is set, as on a device.
    public void LoadUrl(string? url)
    {
        var web = VirtualView;
        Dispatcher.GetForCurrentThread()!.Dispatch(() =>
        {
            if (url is null || web.Navigating(WebNavigationEvent.NewPage, url)) return;
            _origin = new Uri(url).GetLeftPart(UriPartial.Authority);
            web.Navigated(WebNavigationEvent.NewPage, url, WebNavigationResult.Success);
        });
    }

    // The app loads no HTML of its own.
    public void LoadHtml(string? html, string? baseUrl) { }

    static void MapEvaluateJavaScriptAsync(HostWebView handler, IWebView web, object? arg)
    {
        if (arg is not EvaluateJavaScriptAsyncRequest request) return;
        if (!LocalStorage.TryGetValue(handler._origin, out var items)) LocalStorage[handler._origin] = items = [];
        var value = new Engine().SetValue("localStorage", new
        {
            setItem = (Action<string, string>)((key, item) => items[key] = item),
            getItem = (Func<string, string?>)(key => items.GetValueOrDefault(key)),
            removeItem = (Action<string>)(key => items.Remove(key)),
        }).Evaluate(request.Script);
        request.SetResult(value.IsNull() || value.IsUndefined() ? null! : value.ToString());
    }
}
