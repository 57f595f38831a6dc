/*
 * Builds, in code, a modal dialog for switching order types on and off, along with the row
 * template used for each order type. CreateOrderTypesDialog stacks a scrim, a dismiss button and a
 * bordered surface in one Grid; the surface holds a fixed header, a scrolling list of rows and a
 * fixed footer. Each non-localized binding in the dialog uses a path under Config, so its binding
 * context must expose Config, while each row binds to one item of Config.OrderTypeRows. Styles and
 * colors come from LookupResource and localized text comes from Tr.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Localization;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel>, global::DraneTro.Mobile.Views.Shell.RegisterConfiguration.IRegisterConfigurationView
{
	private Grid CreateOrderTypesDialog()
	{
		var dialog = new Grid
		{
			Style = (Style)LookupResource("DialogScrim")
		};
		// Added before the surface, so the surface sits above it in z-order and only taps outside
		// the surface reach this button.
		dialog.Children.Add(new Button
		{
			Style = (Style)LookupResource("DialogDismiss")
		});

		var surface = new Border
		{
			Style = (Style)LookupResource("OfferDialogSurface")
		};
		var content = new global::DraneTro.Mobile.Controls.FitContentGrid
		{
			// Header and footer rows keep their natural height and the middle row takes the rest,
			// so a long list scrolls while the title and buttons stay in view.
			RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto)),
			RowSpacing = 0
		};

		var top = new VerticalStackLayout { Spacing = 0 };
		Grid.SetRow(top, 0);
		var header = new Grid
		{
			Style = (Style)LookupResource("ModalHeader"),
			Padding = new Thickness(24, 14, 14, 12),
			ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
			ColumnSpacing = 8
		};
		var title = new Label();
		title.SetBinding(Label.TextProperty, Tr("ordersConfig.orderTypes.title"));
		title.Style = (Style)LookupResource("ConfirmDialogTitle");
		title.VerticalOptions = LayoutOptions.Center;
		header.Children.Add(title);
		// The icon and the transparent hit button share column 1; the button is added after the
		// icon so it lies on top and receives the taps.
		var closeIcon = new global::DraneTro.Mobile.Controls.TintedImage.TintedImage();
		Grid.SetColumn(closeIcon, 1);
		closeIcon.Style = (Style)LookupResource("ModalCloseIcon");
		header.Children.Add(closeIcon);
		var closeButton = new Button();
		Grid.SetColumn(closeButton, 1);
		closeButton.Style = (Style)LookupResource("ModalCloseHit");
		// Same command as the footer's cancel button, so both ways of closing behave alike.
		closeButton.SetBinding(Button.CommandProperty, new Binding("Config.CloseOrderTypesCommand"));
		header.Children.Add(closeButton);
		top.Children.Add(header);
		var headerDivider = new BoxView { HeightRequest = 1 };
		headerDivider.SetAppThemeColor(BoxView.ColorProperty, (Color)LookupResource("LpBorderLight"), (Color)LookupResource("LpBorderDark"));
		top.Children.Add(headerDivider);
		content.Children.Add(top);

		var scroll = new ScrollView();
		Grid.SetRow(scroll, 1);
		var body = new VerticalStackLayout { Padding = new Thickness(24, 12) };
		var rows = new VerticalStackLayout();
		// Each item of OrderTypeRows gets a row from CreateOrderTypeRow, and that row's bindings
		// resolve against the item rather than against Config.
		rows.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Config.OrderTypeRows"));
		BindableLayout.SetItemTemplate(rows, new DataTemplate(CreateOrderTypeRow));
		body.Children.Add(rows);
		var errorBanner = new Border
		{
			Style = (Style)LookupResource("ModalErrorBanner")
		};
		// Shown only while the last save attempt is flagged as failed; otherwise the banner takes
		// no space in the body.
		errorBanner.SetBinding(VisualElement.IsVisibleProperty, new Binding("Config.OrderTypes.SaveFailed"));
		var errorText = new Label();
		errorText.SetBinding(Label.TextProperty, Tr("ordersConfig.error"));
		errorText.Style = (Style)LookupResource("ModalErrorBannerText");
		errorBanner.Content = errorText;
		body.Children.Add(errorBanner);
		scroll.Content = body;
		content.Children.Add(scroll);

		var bottom = new VerticalStackLayout { Spacing = 0 };
		Grid.SetRow(bottom, 2);
		var footerDivider = new BoxView { HeightRequest = 1 };
		footerDivider.SetAppThemeColor(BoxView.ColorProperty, (Color)LookupResource("LpBorderLight"), (Color)LookupResource("LpBorderDark"));
		bottom.Children.Add(footerDivider);
		var footer = new HorizontalStackLayout
		{
			Style = (Style)LookupResource("ModalFooter")
		};
		var cancelButton = new Button();
		cancelButton.SetBinding(Button.TextProperty, Tr("modifier.form.cancel"));
		cancelButton.Style = (Style)LookupResource("UiBtnGhost");
		cancelButton.SetBinding(Button.CommandProperty, new Binding("Config.CloseOrderTypesCommand"));
		footer.Children.Add(cancelButton);
		var saveButton = new Button();
		saveButton.SetBinding(Button.TextProperty, Tr("modifier.form.save"));
		saveButton.Style = (Style)LookupResource("UiBtnAction");
		saveButton.SetBinding(Button.CommandProperty, new Binding("Config.SaveOrderTypesCommand"));
		// Keeps the save button disabled whenever CanSave is false, even though the command itself
		// is still bound.
		saveButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("Config.OrderTypes.CanSave"));
		footer.Children.Add(saveButton);
		bottom.Children.Add(footer);
		content.Children.Add(bottom);

		surface.Content = content;
		dialog.Children.Add(surface);
		return dialog;
	}

	private Grid CreateOrderTypeRow()
	{
		// Column 0 stretches for the texts and column 1 keeps the toggle at its natural width on
		// the right.
		var row = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
			ColumnSpacing = 12,
			Padding = new Thickness(0, 10)
		};
		var texts = new VerticalStackLayout
		{
			Spacing = 2,
			VerticalOptions = LayoutOptions.Center
		};
		var name = new Label();
		name.SetBinding(Label.TextProperty, new Binding("Label"));
		name.Style = (Style)LookupResource("SettingsRowTitle");
		texts.Children.Add(name);
		var hint = new Label();
		hint.SetBinding(Label.TextProperty, Tr("ordersConfig.orderTypes.needsOnline"));
		hint.Style = (Style)LookupResource("SettingsRowHint");
		// The hint text shows only for items that need online ordering.
		hint.SetBinding(VisualElement.IsVisibleProperty, new Binding("NeedsOnlineOrdering"));
		texts.Children.Add(hint);
		row.Children.Add(texts);
		var toggle = new global::DraneTro.Mobile.Controls.ToggleSwitch.ToggleSwitch();
		Grid.SetColumn(toggle, 1);
		toggle.SetBinding(global::DraneTro.Mobile.Controls.ToggleSwitch.ToggleSwitch.IsToggledProperty, new Binding("IsOn"));
		// A locked item still shows its IsOn state but the toggle cannot be changed.
		toggle.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsUnlocked"));
		row.Children.Add(toggle);
		return row;
	}

	/// <summary>
	/// Looks in the view's own resources first, so a key defined there overrides the
	/// application-wide entry; a key found in neither makes the application dictionary's indexer
	/// throw.
	/// </summary>
	private object LookupResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
		{
			return value;
		}
		return Application.Current!.Resources[key];
	}

	/// <summary>
	/// Uses the same markup extension as XAML, calling ProvideValue with no service provider, so
	/// this works only as long as that extension does not need one.
	/// </summary>
	private static BindingBase Tr(string key)
	{
		var extension = new TrExtension { Key = key };
		return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null!);
	}
}
