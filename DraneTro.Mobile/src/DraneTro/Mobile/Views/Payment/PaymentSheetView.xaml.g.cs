using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace DraneTro.Mobile.Views.Payment
{
    public partial class PaymentSheetView : ContentView
    {
        private static object CreateFlexTileCell()
        {
            var tile = new PaymentTileView();
            var cell = new Grid();
            FlexLayout.SetGrow(cell, 1f);
            FlexLayout.SetBasis(cell, new FlexBasis(0f, false));
            cell.Padding = new Thickness(0d, 4d);
            cell.Children.Add(tile);
            return cell;
        }

        private static object CreateSecondRow()
        {
            var row = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 8d
            };

            var firstTile = new PaymentTileView();
            Grid.SetColumn(firstTile, 0);
            firstTile.SetBinding(BindableObject.BindingContextProperty, "First");
            row.Children.Add(firstTile);

            var secondCell = new Grid();
            Grid.SetColumn(secondCell, 1);
            secondCell.SetBinding(VisualElement.IsVisibleProperty, "HasSecond");
            var secondTile = new PaymentTileView();
            secondTile.SetBinding(BindableObject.BindingContextProperty, "Second");
            secondCell.Children.Add(secondTile);
            row.Children.Add(secondCell);

            var thirdCell = new Grid();
            Grid.SetColumn(thirdCell, 2);
            thirdCell.SetBinding(VisualElement.IsVisibleProperty, "HasThird");
            var thirdTile = new PaymentTileView();
            thirdTile.SetBinding(BindableObject.BindingContextProperty, "Third");
            thirdCell.Children.Add(thirdTile);
            row.Children.Add(thirdCell);

            return row;
        }

        private Style CreateEntryStyle()
        {
            var style = new Style(typeof(Entry));
            style.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = 14d });
            style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
            style.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });

            var textColor = new AppThemeBinding
            {
                Light = FindStaticResource("LpTextLight"),
                Dark = FindStaticResource("LpTextDark")
            };
            style.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = textColor });

            var placeholderColor = new AppThemeBinding
            {
                Light = FindStaticResource("LpMutedLight"),
                Dark = FindStaticResource("LpMutedDark")
            };
            style.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = placeholderColor });

            style.Setters.Add(new Setter { Property = InputView.IsSpellCheckEnabledProperty, Value = false });
            style.Setters.Add(new Setter { Property = Entry.IsTextPredictionEnabledProperty, Value = false });
            return style;
        }

        private object FindStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
