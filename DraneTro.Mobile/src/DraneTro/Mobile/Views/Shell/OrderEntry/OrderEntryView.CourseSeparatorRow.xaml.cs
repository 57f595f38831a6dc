/*
 * Builds in code the course-separator row of the order entry list. A swipe-to-delete container
 * wraps a card in which two dashed rules flank the course label, with a reorder outline, a tap and
 * long-press surface and reorder buttons on top. Each part binds to the row's binding context
 * (IsEffective, IsReorderTarget, CanSwipe and the command properties), so this method only
 * assembles the tree and the context supplies state. Styles and brushes come from a local lookup
 * that checks the view's resources before the application's.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.Localization;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView
    {
        /// <summary>
        /// Builds a fresh tree on every call with nothing cached, so each row gets its own controls
        /// and bindings; the result is the SwipeToDeleteView, typed as object.
        /// </summary>
        private object CreateCheckRowView()
        {
            // Prefers this view's Resources and otherwise indexes the application dictionary,
            // which throws if the key is in neither; Application.Current is assumed to be set.
            object Resource(string key) =>
                Resources.TryGetValue(key, out var value) ? value : Application.Current!.Resources[key];

            // The icon is aligned toward the edge the swipe reveals, End for right items and Start
            // for left ones, and the item runs SwipeRemoveCommand.
            SwipeItemView CreateRemoveSwipeItem(LayoutOptions iconAlignment)
            {
                var icon = new TintedImage
                {
                    Source = ImageSource.FromFile("trash_icon.png"),
                    WidthRequest = 20d,
                    HeightRequest = 20d,
                    HorizontalOptions = iconAlignment,
                    VerticalOptions = LayoutOptions.Center,
                };
                // A plain value rather than a theme binding, so the trash icon stays white in both
                // themes.
                icon.SetValue(TintedImage.TintColorProperty, Colors.White);

                var content = new Grid
                {
                    Background = (Brush)Resource("LpDangerTextBrush"),
                    Padding = new Thickness(20d, 0d),
                };
                content.Children.Add(icon);

                var item = new SwipeItemView { Content = content };
                item.SetBinding(SwipeItemView.CommandProperty, new Binding("SwipeRemoveCommand"));
                return item;
            }

            // Trait pointillé : gris (LpMuted) tant que le cours n'est pas effectif.
            DashedRule CreateCourseRule(int column)
            {
                // While IsEffective matches False, the setter replaces the style's rule color with
                // the muted theme color; once it stops matching, the style's color applies again.
                var trigger = new DataTrigger(typeof(DashedRule))
                {
                    Binding = new Binding("IsEffective"),
                    Value = "False",
                };
                trigger.Setters.Add(new Setter
                {
                    Property = DashedRule.ColorProperty,
                    Value = DraneTro.Mobile.Resources.Styles.ThemeBinding.For(Resource("LpMutedLight"), Resource("LpMutedDark")),
                });

                var rule = new DashedRule { Style = (Style)Resource("CheckCourseRule") };
                Grid.SetColumn(rule, column);
                rule.Triggers.Add(trigger);
                return rule;
            }

            // A transparent Button is added after the Border, so it draws on top and takes the
            // taps; the Border is input-transparent and only shows the themed icon.
            Grid CreateLineAction(string iconFile, string lightTintKey, string darkTintKey, string commandPath)
            {
                var icon = new TintedImage
                {
                    Source = ImageSource.FromFile(iconFile),
                    Style = (Style)Resource("LineActionIcon"),
                };
                icon.SetBinding(TintedImage.TintColorProperty,
                    DraneTro.Mobile.Resources.Styles.ThemeBinding.For(Resource(lightTintKey), Resource(darkTintKey)));

                var frame = new Border
                {
                    Style = (Style)Resource("LineActionButton"),
                    InputTransparent = true,
                    Content = icon,
                };

                var button = new Button { BackgroundColor = Colors.Transparent };
                button.SetBinding(Button.CommandProperty, new Binding(commandPath));

                var action = new Grid();
                action.Children.Add(frame);
                action.Children.Add(button);
                return action;
            }

            var swipeView = new SwipeToDeleteView();
            // Sets the swipe threshold fraction to 0.3, and swiping is possible only while
            // CanSwipe is true.
            swipeView.SetValue(SwipeToDeleteView.ThresholdFractionProperty, 0.3);
            swipeView.SetBinding(SwipeToDeleteView.AllowSwipeProperty, new Binding("CanSwipe"));

            // Suppression par swipe, dans les deux sens.
            var rightItems = new SwipeItems
            {
                Mode = SwipeMode.Execute,
                SwipeBehaviorOnInvoked = SwipeBehaviorOnInvoked.Close,
            };
            // Execute mode runs the item's command when the swipe completes instead of leaving a
            // button revealed; both sides use the same remove command.
            rightItems.Add(CreateRemoveSwipeItem(LayoutOptions.End));
            swipeView.RightItems = rightItems;

            var leftItems = new SwipeItems
            {
                Mode = SwipeMode.Execute,
                SwipeBehaviorOnInvoked = SwipeBehaviorOnInvoked.Close,
            };
            leftItems.Add(CreateRemoveSwipeItem(LayoutOptions.Start));
            swipeView.LeftItems = leftItems;

            // Colonnes : 0 = trait, 1 = label du cours, 2 = trait, 3 = actions de réordonnancement.
            var card = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 10d,
                Padding = new Thickness(12d, 7d),
                Background = (Brush)Resource("LpBgCardBrush"),
            };

            // Columns 0 and 2 are Star, so they split the width left after the two Auto columns
            // equally and the label sits between two rules of equal length.
            card.Children.Add(CreateCourseRule(0));

            var labels = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
            };
            Grid.SetColumn(labels, 1);

            var courseLabel = new Label { Style = (Style)Resource("CheckCourseLabel") };
            // The course value is formatted by TrFormatConverter with the key orders.course.label
            // as parameter.
            courseLabel.SetBinding(Label.TextProperty, new Binding("Course",
                converter: (IValueConverter)Resource("TrFormatConverter"),
                converterParameter: "orders.course.label"));
            // Both labels share one cell and at most one shows: this one while IsEffective is
            // true, the idle one while it is false through the inverse converter.
            courseLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEffective"));
            labels.Children.Add(courseLabel);

            var idleLabel = new Label { Style = (Style)Resource("CheckCourseLabelIdle") };
            idleLabel.SetBinding(Label.TextProperty,
                ((IMarkupExtension<BindingBase>)new TrExtension { Key = "orders.course.separatorIdle" }).ProvideValue(null!));
            idleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEffective",
                converter: (IValueConverter)Resource("InverseBoolConverter")));
            labels.Children.Add(idleLabel);

            card.Children.Add(labels);
            card.Children.Add(CreateCourseRule(2));

            // The negative margin matches the card padding of 12 by 7, so the outline reaches the
            // card's edges across all four columns.
            var reorderOutline = new Border
            {
                Margin = new Thickness(-12d, -7d),
                Style = (Style)Resource("CheckReorderOutline"),
            };
            Grid.SetColumnSpan(reorderOutline, 4);
            reorderOutline.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsReorderTarget"));
            card.Children.Add(reorderOutline);

            // Surface de la ligne : tap et appui long (masquée sous Android).
            var rowSurface = new Button
            {
                BackgroundColor = Colors.Transparent,
                IsVisible = DeviceInfo.Platform != DevicePlatform.Android,
            };
            Grid.SetColumn(rowSurface, 0);
            // Spans columns 0 to 2 only, leaving column 3 free so the reorder buttons stay
            // reachable.
            Grid.SetColumnSpan(rowSurface, 3);
            rowSurface.SetValue(ReorderStackLayout.IsRowSurfaceProperty, true);

            var touchBehavior = new TouchBehavior();
            touchBehavior.SetBinding(TouchBehavior.CommandProperty, new Binding("TapCommand"));
            touchBehavior.SetBinding(TouchBehavior.LongPressCommandProperty, new Binding("LongPressCommand"));
            // A press must last 500 ms to count as a long press and run LongPressCommand instead
            // of TapCommand.
            touchBehavior.SetValue(TouchBehavior.LongPressDurationProperty, 500);
            rowSurface.Behaviors.Add(touchBehavior);
            card.Children.Add(rowSurface);

            var actions = new HorizontalStackLayout { Spacing = 4d };
            Grid.SetColumn(actions, 3);
            // The move up, move down and remove buttons show only while IsReorderTarget is true;
            // remove uses the danger tint.
            actions.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsReorderTarget"));
            actions.Children.Add(CreateLineAction("chevron_up_icon.png", "LpAccentLight", "LpAccentDark", "MoveUpCommand"));
            actions.Children.Add(CreateLineAction("chevron_down_icon.png", "LpAccentLight", "LpAccentDark", "MoveDownCommand"));
            actions.Children.Add(CreateLineAction("close_icon.png", "LpDangerTextLight", "LpDangerTextDark", "RemoveCommand"));
            card.Children.Add(actions);

            // The card becomes the swipe content, so swiping moves the whole card to reveal the
            // remove items.
            swipeView.Content = card;

            return swipeView;
        }
    }
}
