/*
 * Builds one selectable option row in code: a grid with a check icon and a label, both bound to
 * the row's binding context, covered by a transparent button that runs the context's
 * SelectCommand. The IsSelected value shows the check and recolors the label through a data
 * trigger, whose setter gets a light/dark theme binding made by CreateThemeBinding.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using TintedImage = DraneTro.Mobile.Controls.TintedImage.TintedImage;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
	private Grid CreateSelectOptionItem()
	{
		var grid = new Grid
		{
			Style = (Style)LookupResource("UiSelectOption")
		};

		var checkIcon = new TintedImage
		{
			Source = ImageSource.FromFile("check_icon.png"),
			WidthRequest = 14,
			HeightRequest = 14,
			VerticalOptions = LayoutOptions.Center,
			InputTransparent = true
		};
		Grid.SetColumn(checkIcon, 0);
		checkIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
		checkIcon.SetAppTheme(TintedImage.TintColorProperty, LookupResource("LpAccentLight"), LookupResource("LpAccentDark"));
		grid.Children.Add(checkIcon);

		var label = new Label
		{
			FontSize = 14,
			VerticalOptions = LayoutOptions.Center,
			LineBreakMode = LineBreakMode.NoWrap,
			InputTransparent = true
		};
		Grid.SetColumn(label, 1);
		label.SetBinding(Label.TextProperty, new Binding("Label"));
		label.SetAppTheme(Label.TextColorProperty, LookupResource("LpTextLight"), LookupResource("LpTextDark"));

		var selectedSetter = new Setter { Property = Label.TextColorProperty };
		// The setter's value is a theme binding, made by running the app-theme markup extension
		// against a value target that points at this setter's Value property.
		selectedSetter.Value = CreateThemeBinding(selectedSetter, LookupResource("LpAccentLight"), LookupResource("LpAccentDark"));
		label.Triggers.Add(new DataTrigger(typeof(Label))
		{
			Binding = new Binding("IsSelected"),
			Value = "True",
			Setters = { selectedSetter }
		});
		grid.Children.Add(label);

		// The negative margin extends the tap area 14 units to each side and 10 above and below
		// the row. Adding the button last puts it above the input-transparent icon and label.
		var selectButton = new Button
		{
			Margin = new Thickness(-14, -10),
			BackgroundColor = Colors.Transparent
		};
		Grid.SetColumnSpan(selectButton, 2);
		selectButton.SetBinding(Button.CommandProperty, new Binding("SelectCommand"));
		grid.Children.Add(selectButton);

		return grid;
	}

	private static BindingBase CreateThemeBinding(Setter setter, object light, object dark)
	{
		IMarkupExtension<BindingBase> extension = new AppThemeBindingExtension { Light = light, Dark = dark };
		// The extension receives the setter as its target object and uses Setter.Value as the
		// target property.
		return extension.ProvideValue(new SetterValueTarget(setter));
	}

	private sealed class SetterValueTarget : IServiceProvider, IProvideValueTarget
	{
		public SetterValueTarget(Setter setter) => TargetObject = setter;

		public object TargetObject { get; }

		public object TargetProperty => typeof(Setter).GetProperty(nameof(Setter.Value));

		/// <summary>
		/// Only a request for IProvideValueTarget gets this object. Any other service type gets
		/// null.
		/// </summary>
		public object GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
	}
}
