/*
 * Builds the payment-methods dialog entirely in code, returning a root grid that layers a
 * full-size dismiss button under a bordered surface. Build assembles the surface as a fixed
 * header, a scrollable body and a fixed footer. The body repeats one row per payment method, each
 * made by CreatePaymentMethodRow, and shows an error banner when an error is present. Dialog
 * bindings use paths starting with "Config.", so the inherited binding context must expose Config.
 * Styles, colours and the converter come from the application's resources through FindResource,
 * and text comes from Translate.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.Controls.ToggleSwitch;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView, global::System.IDisposable
{
	private sealed partial class PaymentMethodsDialogFactory
	{
		/// <summary>
		/// Returns the root as object, and every element is created before any is configured.
		/// Nothing in this method sets the root's binding context.
		/// </summary>
		internal object Build()
		{
			var dismissButton = new Button();
			var surface = new Border();
			var content = new FitContentGrid();
			var header = new VerticalStackLayout();
			var headerGrid = new Grid();
			var titleLabel = new Label();
			var closeIcon = new TintedImage();
			var closeButton = new Button();
			var headerDivider = new BoxView();
			var scrollView = new ScrollView();
			var body = new VerticalStackLayout();
			var rowsLayout = new VerticalStackLayout();
			var errorBanner = new Border();
			var errorLabel = new Label();
			var footer = new VerticalStackLayout();
			var footerDivider = new BoxView();
			var footerButtons = new HorizontalStackLayout();
			var cancelButton = new Button();
			var saveButton = new Button();
			var root = new Grid();

			root.Style = FindStyle("DialogScrim");

			// Added to the single-cell root before the surface, so the surface draws on top and
			// only the area outside it reaches this button.
			dismissButton.Style = FindStyle("DialogDismiss");
			root.Children.Add(dismissButton);

			surface.Style = FindStyle("OfferDialogSurface");
			// Header and footer take their content height, and the star row gives the scroll view
			// whatever height remains, so only the body scrolls.
			content.RowDefinitions = new RowDefinitionCollection(
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star),
				new RowDefinition(GridLength.Auto));
			content.RowSpacing = 0;

			Grid.SetRow(header, 0);
			header.Spacing = 0;

			headerGrid.Style = FindStyle("ModalHeader");
			headerGrid.Padding = new Thickness(24, 14, 14, 12);
			headerGrid.ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Auto));
			headerGrid.ColumnSpacing = 8;

			titleLabel.SetBinding(Label.TextProperty, Translate("ordersConfig.paymentMethods.title"));
			titleLabel.Style = FindStyle("ConfirmDialogTitle");
			titleLabel.VerticalOptions = LayoutOptions.Center;
			headerGrid.Children.Add(titleLabel);

			Grid.SetColumn(closeIcon, 1);
			closeIcon.Style = FindStyle("ModalCloseIcon");
			headerGrid.Children.Add(closeIcon);

			// Shares column 1 with the icon and is added after it, so it sits above the icon and
			// takes the taps while the icon only draws the glyph.
			Grid.SetColumn(closeButton, 1);
			closeButton.Style = FindStyle("ModalCloseHit");
			closeButton.SetBinding(Button.CommandProperty, "Config.ClosePaymentMethodsCommand");
			headerGrid.Children.Add(closeButton);

			header.Children.Add(headerGrid);

			headerDivider.HeightRequest = 1;
			headerDivider.SetAppTheme(BoxView.ColorProperty, FindResource("LpBorderLight"), FindResource("LpBorderDark"));
			header.Children.Add(headerDivider);

			content.Children.Add(header);

			Grid.SetRow(scrollView, 1);
			body.Padding = new Thickness(24, 12);

			rowsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Config.PaymentMethodRows");
			// The template calls CreatePaymentMethodRow once per item in Config.PaymentMethodRows,
			// so each item gets its own label and toggle.
			BindableLayout.SetItemTemplate(rowsLayout, new DataTemplate(CreatePaymentMethodRow));
			body.Children.Add(rowsLayout);

			errorBanner.Style = FindStyle("ModalErrorBanner");
			// Visibility and the label text read the same Config.PaymentMethodsError value, so the
			// banner appears exactly when that text passes the converter.
			errorBanner.SetBinding(VisualElement.IsVisibleProperty, new Binding("Config.PaymentMethodsError", converter: FindResource("IsNotNullOrEmptyConverter") as IValueConverter));

			errorLabel.SetBinding(Label.TextProperty, "Config.PaymentMethodsError");
			errorLabel.Style = FindStyle("ModalErrorBannerText");
			errorBanner.Content = errorLabel;
			body.Children.Add(errorBanner);

			scrollView.Content = body;
			content.Children.Add(scrollView);

			Grid.SetRow(footer, 2);
			footer.Spacing = 0;

			footerDivider.HeightRequest = 1;
			footerDivider.SetAppTheme(BoxView.ColorProperty, FindResource("LpBorderLight"), FindResource("LpBorderDark"));
			footer.Children.Add(footerDivider);

			footerButtons.Style = FindStyle("ModalFooter");

			cancelButton.SetBinding(Button.TextProperty, Translate("modifier.form.cancel"));
			cancelButton.Style = FindStyle("UiBtnGhost");
			// Cancel and the header close button run the same command.
			cancelButton.SetBinding(Button.CommandProperty, "Config.ClosePaymentMethodsCommand");
			footerButtons.Children.Add(cancelButton);

			saveButton.SetBinding(Button.TextProperty, Translate("modifier.form.save"));
			saveButton.Style = FindStyle("UiBtnAction");
			saveButton.SetBinding(Button.CommandProperty, "Config.SavePaymentMethodsCommand");
			footerButtons.Children.Add(saveButton);

			footer.Children.Add(footerButtons);
			content.Children.Add(footer);

			surface.Content = content;
			root.Children.Add(surface);

			return root;
		}

		/// <summary>
		/// Binds against each row item rather than the dialog, so items need Label, IsOn and
		/// IsUnlocked.
		/// </summary>
		static object CreatePaymentMethodRow()
		{
			var titleLabel = new Label();
			var toggle = new ToggleSwitch();
			var row = new Grid
			{
				ColumnDefinitions = new ColumnDefinitionCollection(
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Auto)),
				ColumnSpacing = 12,
				Padding = new Thickness(0, 10)
			};

			titleLabel.SetBinding(Label.TextProperty, "Label");
			titleLabel.Style = FindStyle("SettingsRowTitle");
			titleLabel.VerticalOptions = LayoutOptions.Center;
			row.Children.Add(titleLabel);

			Grid.SetColumn(toggle, 1);
			toggle.SetBinding(ToggleSwitch.IsToggledProperty, "IsOn");
			// The toggle can be changed only while the item's IsUnlocked is true, but it still
			// shows IsOn when locked.
			toggle.SetBinding(VisualElement.IsEnabledProperty, "IsUnlocked");
			row.Children.Add(toggle);

			return row;
		}

		/// <summary>
		/// Runs the translation markup extension directly with no service provider and uses the
		/// binding it returns.
		/// </summary>
		static BindingBase Translate(string key)
			=> ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);

		/// <summary>
		/// Yields null when the key is missing or its value is not a Style.
		/// </summary>
		static Style FindStyle(string key) => FindResource(key) as Style;

		/// <summary>
		/// Reads only Application.Current's resources and returns null when there is no current
		/// application or the key is not found.
		/// </summary>
		static object FindResource(string key)
			=> Application.Current?.Resources.TryGetValue(key, out var value) == true ? value : null;
	}
}
