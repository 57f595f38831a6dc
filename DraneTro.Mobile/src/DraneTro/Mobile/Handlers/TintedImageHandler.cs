/*
 * Draws a TintedImage on Windows as a WinUI BitmapIcon. Source changes go through MapSource, which
 * sets the icon's URI, and tint changes go through MapTint, which switches between monochrome
 * drawing in the tint colour and the asset's own colours.
 */
using DraneTro.Mobile.Controls.TintedImage;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
namespace DraneTro.Mobile.Handlers;

public class TintedImageHandler : ViewHandler<TintedImage, BitmapIcon>
{
    // Maps the control's image source and tint colour onto the native icon.
    public static readonly PropertyMapper<TintedImage, TintedImageHandler> Mapper =
        new(ViewHandler.ViewMapper)
        {
            ["Source"] = MapSource,
            ["TintColor"] = MapTint,
        };

    public TintedImageHandler() : base(Mapper) { }

    protected override BitmapIcon CreatePlatformView() =>
        // ShowAsMonochrome is WinUI's switch for "use Foreground instead of the asset's own
        // colours".
        new() { ShowAsMonochrome = true };

    static void MapSource(TintedImageHandler handler, TintedImage view)
    {
        handler.PlatformView.UriSource = view.Source switch
        {
            FileImageSource { File: { Length: > 0 } file } => new Uri("ms-appx:///" + file),
            UriImageSource { Uri: { } uri } => uri,
            _ => null,
        };
    }

    static void MapTint(TintedImageHandler handler, TintedImage view)
    {
        // A null or transparent tint turns monochrome off, so the asset keeps its own colours.
        if (view.TintColor is null || view.TintColor.Equals(Colors.Transparent))
        {
            handler.PlatformView.ShowAsMonochrome = false;
            return;
        }
        handler.PlatformView.ShowAsMonochrome = true;
        handler.PlatformView.Foreground = new Microsoft.UI.Xaml.Media.SolidColorBrush(view.TintColor.ToWindowsColor());
    }
}
