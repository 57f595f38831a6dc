// Prints each page the app shows in a window: the root, pushes and pops, modals, a new root.
using Microsoft.Maui.Controls;

namespace DraneTro.Host;

public static class PagePrinter
{
    public static void Watch(Window window)
    {
        window.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Window.Page)) Watch(window.Page);
        };
        window.ModalPushed += (_, e) => Print(e.Modal);
        window.ModalPopped += (_, _) => Print(window.Navigation.ModalStack.LastOrDefault() ?? Shown(window.Page));
        Watch(window.Page);
    }

    private static void Watch(Page? page)
    {
        if (page is NavigationPage navigation)
            navigation.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(NavigationPage.CurrentPage)) Print(navigation.CurrentPage);
            };
        if (page is Shell shell) shell.Navigated += (_, _) => Print(shell.CurrentPage);
        Print(Shown(page));
    }

    private static Page? Shown(Page? page) => page switch
    {
        NavigationPage navigation => navigation.CurrentPage,
        Shell shell => shell.CurrentPage,
        _ => page,
    };

    private static void Print(Page? page)
    {
        if (page is not null) Console.WriteLine($"[page] {page.GetType().FullName}");
    }
}
