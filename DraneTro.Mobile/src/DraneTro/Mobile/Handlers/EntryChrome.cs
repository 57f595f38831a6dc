/*
 * Appends WinUI tweaks to the MAUI handler mappers. Entries and editors render as borderless text
 * boxes, scroll views drop out of keyboard focus, and buttons become tab stops only while they
 * have text. Entries also lose focus on Return unless their return type is Next.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;

namespace DraneTro.Mobile.Handlers;

/// <summary>
/// Strips the native text box border from entries and editors and tunes
/// keyboard focus for scroll views and buttons.
/// </summary>
public static class EntryChrome
{
    public static void Apply()
    {
        // Entry: Return leaves the field unless ReturnType is Next.
        Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping(
            "EntryChrome", (handler, _) =>
        {
            StripTextBoxChrome(handler.PlatformView);
            if (handler.VirtualView is Microsoft.Maui.Controls.Entry entry)
            {
                // Removing before adding keeps exactly one handler attached when the mapper runs
                // again for the same entry.
                entry.Completed -= OnCompleted;
                entry.Completed += OnCompleted;
            }
        });

        // Picker: its own frame stays.
        Microsoft.Maui.Handlers.PickerHandler.Mapper.AppendToMapping(
            "EntryChrome", (_, _) => { });

        // Editor: same borderless text box as Entry.
        Microsoft.Maui.Handlers.EditorHandler.Mapper.AppendToMapping(
            "EntryChrome", (handler, _) =>
        {
            StripTextBoxChrome(handler.PlatformView);
        });

        // ScrollView never takes keyboard focus.
        Microsoft.Maui.Handlers.ScrollViewHandler.Mapper.AppendToMapping(
            "EntryChrome", (handler, _) =>
        {
            handler.PlatformView.IsTabStop = false;
            handler.PlatformView.UseSystemFocusVisuals = false;
        });

        // Buttons: only those with text are keyboard stops.
        Microsoft.Maui.Handlers.ButtonHandler.Mapper.AppendToMapping(
            "Text", (handler, view) =>
        {
            // This is appended under the Text key, so it reruns whenever a button's text is
            // mapped. Null, empty or non-text buttons count as contentless; for example, Text ""
            // gives IsTabStop false.
            bool contentless = view is not ITextButton { Text.Length: > 0 };
            handler.PlatformView.IsTabStop = !contentless;
            handler.PlatformView.UseSystemFocusVisuals = !contentless;
        });
    }

    private static void StripTextBoxChrome(TextBox box)
    {
        var transparent = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Transparent);
        // The empty suffix overrides the base brush key. The other suffixes cover the
        // pointer-over, focused and disabled visual states.
        foreach (var state in new[] { "", "PointerOver", "Focused", "Disabled" })
            SetResource(box, $"TextControlBorderBrush{state}", transparent);
        SetResource(box, "TextControlBorderThemeThickness", new Microsoft.UI.Xaml.Thickness(0));
        SetResource(box, "TextControlBorderThemeThicknessFocused", new Microsoft.UI.Xaml.Thickness(0));
        // The border property is zeroed as well as the theme thickness resources.
        box.BorderThickness = new Microsoft.UI.Xaml.Thickness(0);
    }

    private static void SetResource(FrameworkElement element, string key, object value)
    {
        // This writes to the element's own resource dictionary, so only this control is restyled.
        // If the plain write throws, the key is removed and written again, and a second failure is
        // ignored.
        try { element.Resources[key] = value; }
        catch
        {
            try
            {
                element.Resources.Remove(key);
                element.Resources[key] = value;
            }
            catch { /* best-effort theming override */ }
        }
    }

    private static void OnCompleted(object? sender, EventArgs e)
    {
        if (sender is not Microsoft.Maui.Controls.Entry entry)
            return;
        // Next keeps focus so Return can move on; any other return type drops focus.
        if (entry.ReturnType == ReturnType.Next)
            return;

        entry.Unfocus();
    }
}
