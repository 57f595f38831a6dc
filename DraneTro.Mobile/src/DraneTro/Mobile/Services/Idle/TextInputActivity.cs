/*
 * Reports user activity whenever text changes in any Entry or Editor. Enable adds this step to
 * both handler mappings.
 */
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Controls;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Services.Idle;

public static class TextInputActivity
{
    public static void Enable()
    {
        EntryHandler.Mapper.AppendToMapping(nameof(TextInputActivity), (_, view) => Hook(view as InputView));
        EditorHandler.Mapper.AppendToMapping(nameof(TextInputActivity), (_, view) => Hook(view as InputView));
    }

    private static void Hook(InputView? view)
    {
        if (view is null)
        {
            return;
        }

        // Unsubscribing first keeps one subscription per view when the mapping runs again for the
        // same view.
        view.TextChanged -= OnTextChanged;
        view.TextChanged += OnTextChanged;
    }

    private static void OnTextChanged(object? sender, TextChangedEventArgs e)
    {
        UserActivityReporter.Report();
    }
}
