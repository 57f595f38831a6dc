using DraneTro.Mobile.Views.Base;

namespace DraneTro.Tests.Mobile;

[Collection(nameof(MobileApp))]
public class PagesTests
{
    /// <summary>
    /// Every page and shell view the app registers is built as navigation builds it: its XAML
    /// loads and every resource it looks up while loading is found (a missing one throws).
    /// </summary>
    [Fact]
    public void Every_registered_page_and_shell_view_loads()
    {
        _ = MobileApp.App;
        var views = MobileApp.Services
            .Select(d => d.ImplementationType)
            .Where(t => t is not null && (typeof(IBasePage).IsAssignableFrom(t) || typeof(IBaseShellView).IsAssignableFrom(t)))
            .Distinct()
            .ToList();

        var failures = new List<string>();
        foreach (var type in views)
        {
            try
            {
                Activator.CreateInstance(type!);
            }
            catch (Exception e)
            {
                failures.Add($"{type!.Name}: {(e.InnerException ?? e).Message}");
            }
        }

        Assert.True(views.Count >= 13, $"only {views.Count} pages and views are registered");
        Assert.Empty(failures);
    }
}
