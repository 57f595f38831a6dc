/*
 * Builds, in code, a selectable card for a bound item with IsSelected, Text, Notes, HasNotes and
 * SelectCommand properties, and returns it as a plain object. lly stacks a styled Border, holding
 * a check icon and two labels, under a transparent Button in one Grid cell. Every style, brush and
 * color comes through FindTemplateResource, which throws if a key is in neither dictionary.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
	public partial class OrderEntryView
	{
		private sealed partial class fa
		{
			internal object lly()
			{
				var card = new Border
				{
					Style = FindTemplateResource("CpAddr") as Style
				};

				// The setters apply only while IsSelected matches the value "True", changing the
				// card's stroke and background; when it stops matching, the style's own values
				// show again.
				var selectedTrigger = new DataTrigger(typeof(Border))
				{
					Binding = new Binding("IsSelected"),
					Value = "True"
				};
				selectedTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = FindTemplateResource("LpAccentBrush") });
				selectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = FindTemplateResource("LpBgCard2Brush") });
				card.Triggers.Add(selectedTrigger);

				var content = new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition(new GridLength(16d, GridUnitType.Absolute)),
						new ColumnDefinition(GridLength.Star)
					},
					ColumnSpacing = 8d
				};

				var checkIcon = new global::DraneTro.Mobile.Controls.TintedImage.TintedImage();
				Grid.SetColumn(checkIcon, 0);
				checkIcon.Source = ImageSource.FromFile("check_icon.png");
				checkIcon.Style = FindTemplateResource("CpAccentIcon") as Style;
				checkIcon.VerticalOptions = LayoutOptions.Start;
				checkIcon.Margin = new Thickness(0d, 2d, 0d, 0d);
				checkIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
				content.Children.Add(checkIcon);

				var texts = new VerticalStackLayout
				{
					Spacing = 1d
				};
				Grid.SetColumn(texts, 1);

				var textLabel = new Label
				{
					FontSize = 14d
				};
				textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
				textLabel.SetAppTheme(Label.TextColorProperty, FindTemplateResource("LpTextLight"), FindTemplateResource("LpTextDark"));
				texts.Children.Add(textLabel);

				var notesLabel = new Label();
				notesLabel.SetBinding(Label.TextProperty, new Binding("Notes"));
				notesLabel.Style = FindTemplateResource("CpMeta") as Style;
				notesLabel.FontSize = 12.5;
				notesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNotes"));
				texts.Children.Add(notesLabel);

				content.Children.Add(texts);
				card.Content = content;

				var root = new Grid();
				root.Children.Add(card);

				// Added after the card, so it sits on top of it in the same cell; its transparent
				// background leaves the card visible while taps go to SelectCommand.
				var selectButton = new Button
				{
					BackgroundColor = Colors.Transparent
				};
				selectButton.SetBinding(Button.CommandProperty, new Binding("SelectCommand"));
				root.Children.Add(selectButton);

				return root;
			}

			private object FindTemplateResource(string key)
			{
				object value;
				// The local dictionary is searched first, so a key defined there shadows an
				// application-wide resource with the same key.
				if (llx.lln.resourceDictionary is ResourceDictionary local && local.TryGetValue(key, out value))
					return value;
				if (Application.Current?.Resources is ResourceDictionary app && app.TryGetValue(key, out value))
					return value;
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
