using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView
{
	private sealed partial class ez
	{
		internal object llv()
		{
			var roomGroup = new VerticalStackLayout();

			var header = new Label();
			header.SetBinding(Label.TextProperty, "Room");
			header.SetValue(VisualElement.StyleProperty, ResolveResource("UiSelectGroupHeader"));
			header.SetBinding(VisualElement.IsVisibleProperty, "ShowHeader");
			roomGroup.Children.Add(header);

			var tables = new VerticalStackLayout();
			tables.SetBinding(BindableLayout.ItemsSourceProperty, "Tables");
			BindableLayout.SetItemTemplate(tables, new DataTemplate(CreateTableOption));
			roomGroup.Children.Add(tables);

			return roomGroup;
		}

		private object CreateTableOption()
		{
			var option = new Grid();
			option.SetValue(VisualElement.StyleProperty, ResolveResource("UiSelectOption"));

			var check = new global::DraneTro.Mobile.Controls.TintedImage.TintedImage();
			Grid.SetColumn(check, 0);
			check.SetValue(Image.SourceProperty, ImageSource.FromFile("check_icon.png"));
			check.WidthRequest = 14;
			check.HeightRequest = 14;
			check.VerticalOptions = LayoutOptions.Center;
			check.InputTransparent = true;
			check.SetBinding(VisualElement.IsVisibleProperty, "IsSelected");
			check.SetAppTheme(global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, ResolveResource("LpAccentLight"), ResolveResource("LpAccentDark"));
			option.Children.Add(check);

			var name = new Label();
			Grid.SetColumn(name, 1);
			name.SetBinding(Label.TextProperty, "Name");
			name.FontSize = 14;
			name.VerticalOptions = LayoutOptions.Center;
			name.LineBreakMode = LineBreakMode.NoWrap;
			name.InputTransparent = true;
			name.SetAppTheme(Label.TextColorProperty, ResolveResource("LpTextLight"), ResolveResource("LpTextDark"));

			var selectedTrigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsSelected"),
				Value = "True"
			};
			selectedTrigger.Setters.Add(new Setter
			{
				Property = Label.TextColorProperty,
				Value = new global::CommunityToolkit.Maui.AppThemeColor
				{
					Light = (Color)ResolveResource("LpAccentLight"),
					Dark = (Color)ResolveResource("LpAccentDark")
				}.GetBinding()
			});
			name.Triggers.Add(selectedTrigger);
			option.Children.Add(name);

			var select = new Button
			{
				Margin = new Thickness(-14, -10),
				BackgroundColor = Colors.Transparent
			};
			Grid.SetColumnSpan(select, 2);
			select.SetBinding(Button.CommandProperty, "SelectCommand");
			option.Children.Add(select);

			return option;
		}

		private object ResolveResource(string key)
		{
			if (llp.lks.resourceDictionary != null && llp.lks.resourceDictionary.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
