/*
 * Builds, in code, item templates for the order-entry view: a pepper icon at one of three levels
 * and a leaf badge. Pepper icons take a danger color that follows the light or dark app theme. The
 * leaf is drawn white on a styled success-colored border, and colors and styles are looked up by
 * key through FindStaticResource.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TintedImageControl = DraneTro.Mobile.Controls.TintedImage.TintedImage;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
	public partial class OrderEntryView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, IOrderEntryView, global::DraneTro.Mobile.Views.Base.IBaseShellView, global::System.IDisposable
	{
		private DataTemplate CreatePepperLevelOneTemplate() => CreatePepperTemplate("pepper_1_icon.png", 13);

		private DataTemplate CreatePepperLevelTwoTemplate() => CreatePepperTemplate("pepper_2_icon.png", 13);

		private DataTemplate CreatePepperLevelThreeTemplate() => CreatePepperTemplate("pepper_3_icon.png", 15);

		/// <summary>
		/// The lambda runs each time the template is instantiated, so each item gets its own image,
		/// and a missing resource key throws then rather than when the template is created.
		/// </summary>
		private DataTemplate CreatePepperTemplate(string iconFile, double width)
		{
			return new DataTemplate(() =>
			{
				var pepper = new TintedImageControl
				{
					Source = ImageSource.FromFile(iconFile),
					WidthRequest = width,
					HeightRequest = 14,
					Margin = new Thickness(-2, -2, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start,
				};
				// The tint switches between the light and dark resource when the app theme
				// changes.
				pepper.SetAppTheme(
					TintedImageControl.TintColorProperty,
					FindStaticResource("LpDangerTextLight"),
					FindStaticResource("LpDangerTextDark"));
				return pepper;
			});
		}

		private DataTemplate CreateLeafBadgeTemplate()
		{
			return new DataTemplate(() =>
			{
				var leaf = new TintedImageControl();
				var badge = new Border();
				badge.Style = (Style)FindStaticResource("ItemRowBadge");
				badge.HorizontalOptions = LayoutOptions.End;
				badge.VerticalOptions = LayoutOptions.Start;
				// Negative top and right margins push the badge 3 units past the top-right corner.
				badge.Margin = new Thickness(0, -3, -3, 0);
				badge.Background = (Brush)FindStaticResource("LpSuccessTextBrush");
				leaf.Source = ImageSource.FromFile("leaf_icon.png");
				leaf.WidthRequest = 10;
				leaf.HeightRequest = 10;
				leaf.SetValue(TintedImageControl.TintColorProperty, Colors.White);
				leaf.HorizontalOptions = LayoutOptions.Center;
				leaf.VerticalOptions = LayoutOptions.Center;
				badge.Content = leaf;
				return badge;
			});
		}

		/// <summary>
		/// Page resources are searched first, so a page key shadows an application key of the same
		/// name; when Application.Current is null, only the page is searched.
		/// </summary>
		private object FindStaticResource(string key)
		{
			if (Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
		}
	}
}
