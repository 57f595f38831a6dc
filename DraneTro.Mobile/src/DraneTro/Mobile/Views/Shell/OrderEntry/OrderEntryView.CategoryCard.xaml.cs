/*
 * Builds, in code, the visual tree for one category tile of the order entry view and returns it
 * from Build. The tile is a grid holding a styled border (image area, name label, active
 * highlight) and, on top, a transparent button bound to SelectCommand. Every binding path is
 * relative to the tile's binding context, and appearance changes come from triggers on HasColor
 * and IsActive, with multi-triggers for when both are true. Resources are resolved from the owning
 * view's dictionary first and from the application's dictionary otherwise.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Base;
using TintedImage = DraneTro.Mobile.Controls.TintedImage.TintedImage;

#pragma warning disable XFOBS0001

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// Produces a fresh tile tree on each Build call, so no controls are shared between tiles.
    /// </summary>
    private sealed class CategoryCardTemplate
    {
        /// <summary>
        /// View whose Resources dictionary is searched before the application's.
        /// </summary>
        private readonly OrderEntryView owner;

        internal CategoryCardTemplate(OrderEntryView owner)
        {
            this.owner = owner;
        }

        internal object Build()
        {
            var card = new Grid();
            // Width and height both bind to CardWidth, so the tile is always square.
            card.SetBinding(VisualElement.WidthRequestProperty, "CardWidth");
            card.SetBinding(VisualElement.HeightRequestProperty, "CardWidth");

            var border = new Border();
            border.SetValue(VisualElement.StyleProperty, Resource("CatCard"));
            // The border takes no input, leaving taps to the button laid over it.
            border.InputTransparent = true;

            // WhenTrue triggers fire when the bound flag equals "True"; this one sets the stroke
            // from the item's Color with converter parameter "0.5".
            var colorTrigger = WhenTrue(typeof(Border), "HasColor");
            colorTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = ColorBinding("0.5") });
            border.Triggers.Add(colorTrigger);

            // The active state sets the accent stroke at thickness 2 and adds a centred accent
            // glow (offset 0,0, radius 10, opacity 0.3).
            var activeTrigger = WhenTrue(typeof(Border), "IsActive");
            activeTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = Resource("LpAccentBrush") });
            activeTrigger.Setters.Add(new Setter { Property = Border.StrokeThicknessProperty, Value = 2d });
            var glow = new Shadow();
            glow.SetValue(Shadow.BrushProperty, Resource("LpAccentBrush"));
            glow.Offset = new Point(0d, 0d);
            glow.Radius = 10f;
            glow.Opacity = 0.3f;
            activeTrigger.Setters.Add(new Setter { Property = VisualElement.ShadowProperty, Value = glow });
            border.Triggers.Add(activeTrigger);

            // Covers HasColor and IsActive together, binding the stroke to Color with a null
            // converter parameter instead of "0.5" or the accent brush.
            var activeColorTrigger = new MultiTrigger(typeof(Border));
            activeColorTrigger.Conditions.Add(IsTrue("HasColor"));
            activeColorTrigger.Conditions.Add(IsTrue("IsActive"));
            activeColorTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = ColorBinding(null) });
            border.Triggers.Add(activeColorTrigger);

            // The first row takes the remaining height for the image area, and the second sizes to
            // the name label.
            var layout = new Grid
            {
                RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto))
            };

            var imageArea = new Grid();
            Grid.SetRow(imageArea, 0);
            // The theme background applies by default; a trigger replaces it with the item's Color
            // (parameter "0.13") when HasColor is true.
            imageArea.SetBinding(VisualElement.BackgroundColorProperty, ThemeBinding("LpBgCard2Light", "LpBgCard2Dark"));
            var imageAreaColorTrigger = WhenTrue(typeof(Grid), "HasColor");
            imageAreaColorTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = ColorBinding("0.13") });
            imageArea.Triggers.Add(imageAreaColorTrigger);

            var image = new Image();
            image.SetBinding(Image.SourceProperty, "ImageUrl");
            image.Aspect = Aspect.AspectFill;
            // The photo and the placeholder bind visibility to separate flags, HasImage and
            // ShowPlaceholder.
            image.SetBinding(VisualElement.IsVisibleProperty, "HasImage");
            imageArea.Children.Add(image);

            var placeholder = new TintedImage();
            placeholder.SetValue(Image.SourceProperty, ImageSource.FromFile("image_icon.png"));
            placeholder.WidthRequest = 32d;
            placeholder.HeightRequest = 32d;
            placeholder.Opacity = 0.3;
            placeholder.HorizontalOptions = LayoutOptions.Center;
            placeholder.VerticalOptions = LayoutOptions.Center;
            placeholder.SetBinding(VisualElement.IsVisibleProperty, "ShowPlaceholder");
            placeholder.SetBinding(TintedImage.TintColorProperty, ThemeBinding("LpMutedLight", "LpMutedDark"));
            // On a coloured tile the placeholder turns white at opacity 0.75 instead of the muted
            // theme tint at 0.3.
            var placeholderColorTrigger = WhenTrue(typeof(TintedImage), "HasColor");
            placeholderColorTrigger.Setters.Add(new Setter { Property = TintedImage.TintColorProperty, Value = Colors.White });
            placeholderColorTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.75 });
            placeholder.Triggers.Add(placeholderColorTrigger);
            imageArea.Children.Add(placeholder);

            var backArrow = new TintedImage();
            backArrow.SetValue(Image.SourceProperty, ImageSource.FromFile("arrow_left_icon.png"));
            backArrow.WidthRequest = 24d;
            backArrow.HeightRequest = 24d;
            backArrow.HorizontalOptions = LayoutOptions.Center;
            backArrow.VerticalOptions = LayoutOptions.Center;
            // The back arrow sits in the same cell as the images and shows only when IsBack is
            // true.
            backArrow.SetBinding(VisualElement.IsVisibleProperty, "IsBack");
            backArrow.SetBinding(TintedImage.TintColorProperty, ThemeBinding("LpMutedLight", "LpMutedDark"));
            imageArea.Children.Add(backArrow);

            layout.Children.Add(imageArea);

            var name = new Label();
            Grid.SetRow(name, 1);
            name.SetBinding(Label.TextProperty, "Name");
            name.SetValue(VisualElement.StyleProperty, Resource("CatCardName"));

            var nameColorTrigger = WhenTrue(typeof(Label), "HasColor");
            nameColorTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = ColorBinding("0.5") });
            name.Triggers.Add(nameColorTrigger);

            // Active tiles use the accent text colour, but the multi-trigger below uses the normal
            // text colour when the tile also has a colour.
            var nameActiveTrigger = WhenTrue(typeof(Label), "IsActive");
            nameActiveTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeBinding("LpAccentLight", "LpAccentDark") });
            name.Triggers.Add(nameActiveTrigger);

            var nameActiveColorTrigger = new MultiTrigger(typeof(Label));
            nameActiveColorTrigger.Conditions.Add(IsTrue("HasColor"));
            nameActiveColorTrigger.Conditions.Add(IsTrue("IsActive"));
            nameActiveColorTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeBinding("LpTextLight", "LpTextDark") });
            name.Triggers.Add(nameActiveColorTrigger);

            layout.Children.Add(name);

            // Spans both rows and is added last to the layout, so it tints the whole card at 8%
            // opacity while IsActive is true.
            var highlight = new BoxView();
            Grid.SetRowSpan(highlight, 2);
            highlight.Opacity = 0.08;
            highlight.SetBinding(VisualElement.IsVisibleProperty, "IsActive");
            highlight.SetBinding(BoxView.ColorProperty, ThemeBinding("LpAccentLight", "LpAccentDark"));
            layout.Children.Add(highlight);

            border.Content = layout;
            card.Children.Add(border);

            // Added after the border to the same cell, so it covers the whole tile and runs
            // SelectCommand on tap.
            var selectButton = new Button { BackgroundColor = Colors.Transparent };
            selectButton.SetBinding(Button.CommandProperty, "SelectCommand");
            card.Children.Add(selectButton);

            return card;
        }

        /// <summary>
        /// Checks the owner's resources first, then the application's; Application.Current is
        /// assumed non-null, and the application indexer throws if the key is absent there too.
        /// </summary>
        private object Resource(string key)
        {
            if (owner.Resources.TryGetValue(key, out object value))
                return value;

            return Application.Current!.Resources[key];
        }

        /// <summary>
        /// Binds to the item's Color through the HexColorConverter resource, passing the parameter
        /// on unchanged ("0.5", "0.13" or null at the call sites).
        /// </summary>
        private Binding ColorBinding(object converterParameter)
        {
            return new Binding("Color", converter: (IValueConverter)Resource("HexColorConverter"), converterParameter: converterParameter);
        }

        /// <summary>
        /// Resolves both resources first, then passes the light and dark values to the styles
        /// helper to form one binding.
        /// </summary>
        private BindingBase ThemeBinding(string lightKey, string darkKey)
        {
            return DraneTro.Mobile.Resources.Styles.ThemeBinding.For(Resource(lightKey), Resource(darkKey));
        }

        private static DataTrigger WhenTrue(Type targetType, string path)
        {
            return new DataTrigger(targetType) { Binding = new Binding(path), Value = "True" };
        }

        /// <summary>
        /// Condition form of WhenTrue for use in MultiTrigger, which fires only when every
        /// condition holds.
        /// </summary>
        private static BindingCondition IsTrue(string path)
        {
            return new BindingCondition { Binding = new Binding(path), Value = "True" };
        }
    }
}
