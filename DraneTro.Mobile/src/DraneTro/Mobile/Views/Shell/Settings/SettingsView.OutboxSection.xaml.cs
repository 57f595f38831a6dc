/*
 * Builds the settings screen's outbox section in code rather than XAML. It shows a hint line for
 * the empty state and a collapsible card that lists queued orders, with a send button, error text
 * and a spinner. Each element binds by property name to the inherited binding context, so the
 * section shows data only under a SettingsViewModel-like context. A nested factory builds each
 * order row, and the row's discard button reaches up to the view model's command. Styles and
 * converters are looked up once, while the section is being built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;
using CollapsibleCardControl = DraneTro.Mobile.Controls.CollapsibleCard.CollapsibleCard;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView, IBaseShellView, IDisposable
{
	private View CreateOutboxSection()
	{
		// Produces the same localized binding the XAML markup extension would give. ProvideValue
		// is called here with no service provider.
		BindingBase Tr(string key) =>
			((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);

		// The page's own dictionary wins over the application dictionary for the same key. A value
		// of the wrong type comes back as null because of the `as` cast. A key found in neither
		// dictionary throws KeyNotFoundException, so a missing style stops the section from being
		// built.
		T Resource<T>(string key) where T : class
		{
			if (Resources != null && Resources.TryGetValue(key, out var local))
			{
				return local as T;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var shared))
			{
				return shared as T;
			}
			throw new KeyNotFoundException($"Resource '{key}' was not found.");
		}

		// The DataTemplate calls this once for each row, so every row gets its own control tree.
		// Bindings inside it resolve against one element of OutboxOrders, not against the view
		// model.
		View CreateOutboxOrderItem()
		{
			var item = new VerticalStackLayout { Spacing = 2 };

			var header = new Grid
			{
				ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
				ColumnSpacing = 8
			};

			var info = new VerticalStackLayout { Spacing = 1 };
			Grid.SetColumn(info, 0);

			var numberLabel = new Label { Style = Resource<Style>("SettingsRowTitle") };
			numberLabel.SetBinding(Label.TextProperty, new Binding("LocalNumber"));
			info.Children.Add(numberLabel);

			var detailLabel = new Label { Style = Resource<Style>("SettingsRowHint") };
			// Joins the creation time and the item count; for example, 14:05 and 3 give "14:05 ·
			// 3". The HH:mm format only takes effect when CreatedAtLocal holds a date or time
			// value.
			var detailBinding = new MultiBinding { StringFormat = "{0:HH:mm} · {1}" };
			detailBinding.Bindings.Add(new Binding("CreatedAtLocal"));
			detailBinding.Bindings.Add(new Binding("ItemCount"));
			detailLabel.SetBinding(Label.TextProperty, detailBinding);
			info.Children.Add(detailLabel);
			header.Children.Add(info);

			var pendingLabel = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				Style = Resource<Style>("SettingsValue")
			};
			Grid.SetColumn(pendingLabel, 1);
			pendingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPending"));
			// The localized badge text is shown only while the row's IsPending is true.
			pendingLabel.SetBinding(Label.TextProperty, Tr("mobile.settings.outbox.pending"));
			header.Children.Add(pendingLabel);
			item.Children.Add(header);

			var takerLabel = new Label { Style = Resource<Style>("SettingsRowHint") };
			takerLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTaker"));
			var takenBySpan = new Span();
			takenBySpan.SetBinding(Span.TextProperty, Tr("mobile.settings.outbox.takenBy"));
			var staffSpan = new Span();
			staffSpan.SetBinding(Span.TextProperty, new Binding("TakenByStaffId"));
			// The localized prefix and the staff id are placed side by side with no separator
			// added. Any spacing between them has to come from the translated text.
			takerLabel.FormattedText = new FormattedString { Spans = { takenBySpan, staffSpan } };
			item.Children.Add(takerLabel);

			var errorLabel = new Label { Style = Resource<Style>("SettingsRowHint") };
			errorLabel.SetBinding(Label.TextProperty, new Binding("Error"));
			errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasError"));
			item.Children.Add(errorLabel);

			var discardButton = new Button
			{
				HorizontalOptions = LayoutOptions.Start,
				Style = Resource<Style>("ActionChip")
			};
			discardButton.SetBinding(Button.TextProperty, Tr("mobile.settings.outbox.discard"));
			discardButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRejected"));
			// The row's binding context is the order item, not the view model. So the command is
			// found on the first ancestor whose binding context is a SettingsViewModel. The "."
			// binding then passes the whole order item as the command parameter.
			discardButton.SetBinding(Button.CommandProperty, new Binding(
				"DiscardOutboxOrderCommand",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(SettingsViewModel), 1)));
			discardButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			item.Children.Add(discardButton);

			return item;
		}

		var root = new VerticalStackLayout { Spacing = 16 };

		var emptyLabel = new Label
		{
			Margin = new Thickness(4, 8),
			Style = Resource<Style>("SettingsRowHint")
		};
		emptyLabel.SetBinding(Label.TextProperty, Tr("mobile.settings.outbox.empty"));
		// The empty hint and the card container follow two separate flags, IsOutboxEmpty and
		// IsOutboxVisible. Nothing in this code ties the two flags together.
		emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOutboxEmpty"));
		root.Children.Add(emptyLabel);

		var outboxContainer = new VerticalStackLayout();
		outboxContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOutboxVisible"));

		var card = new CollapsibleCardControl();
		card.SetValue(CollapsibleCardControl.IconProperty, ImageSource.FromFile("wifi_off_icon.png"));
		card.SetBinding(CollapsibleCardControl.TitleProperty, Tr("mobile.settings.outbox"));
		card.SetBinding(CollapsibleCardControl.DescriptionProperty, Tr("mobile.settings.outbox.desc"));

		var cardContent = new VerticalStackLayout();

		var headerRow = new VerticalStackLayout { Padding = new Thickness(16, 12), Spacing = 2 };
		var titleLabel = new Label { Style = Resource<Style>("SettingsRowTitle") };
		titleLabel.SetBinding(Label.TextProperty, Tr("mobile.settings.outbox.title"));
		headerRow.Children.Add(titleLabel);
		var hintLabel = new Label { Style = Resource<Style>("SettingsRowHint") };
		hintLabel.SetBinding(Label.TextProperty, Tr("mobile.settings.outbox.hint"));
		headerRow.Children.Add(hintLabel);
		cardContent.Children.Add(headerRow);

		cardContent.Children.Add(new BoxView { Style = Resource<Style>("SettingsSeparator") });

		var ordersList = new VerticalStackLayout { Margin = new Thickness(16, 12), Spacing = 12 };
		ordersList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("OutboxOrders"));
		// BindableLayout creates one child per element of OutboxOrders and updates the children
		// when that source changes.
		BindableLayout.SetItemTemplate(ordersList, new DataTemplate(CreateOutboxOrderItem));
		cardContent.Children.Add(ordersList);

		var actions = new VerticalStackLayout { Margin = new Thickness(16, 0, 16, 12), Spacing = 8 };

		var sendButton = new Button { Style = Resource<Style>("OutlineButton") };
		sendButton.SetBinding(Button.TextProperty, Tr("mobile.settings.outbox.send"));
		sendButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPendingOrders"));
		// InverseBoolConverter disables the button while IsDrainingOutbox is true, so a drain
		// cannot be started again from here while one is running. The button is visible only when
		// HasPendingOrders is true.
		sendButton.SetBinding(VisualElement.IsEnabledProperty, new Binding(
			"IsDrainingOutbox",
			converter: Resource<IValueConverter>("InverseBoolConverter")));
		sendButton.SetBinding(Button.CommandProperty, new Binding("DrainOutboxCommand"));
		actions.Children.Add(sendButton);

		var outboxErrorLabel = new Label { Style = Resource<Style>("SettingsRowHint") };
		outboxErrorLabel.SetBinding(Label.TextProperty, new Binding("OutboxError"));
		// The same OutboxError value drives both the text and the visibility. Visibility goes
		// through the IsNotNullOrEmptyConverter resource.
		outboxErrorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
			"OutboxError",
			converter: Resource<IValueConverter>("IsNotNullOrEmptyConverter")));
		actions.Children.Add(outboxErrorLabel);

		var drainIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Start };
		drainIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDrainingOutbox"));
		// One flag drives both visibility and animation, so the spinner is hidden whenever it is
		// not running.
		drainIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsDrainingOutbox"));
		actions.Children.Add(drainIndicator);

		cardContent.Children.Add(actions);

		// The content is assigned only after it is fully built, and the finished card is then
		// placed inside the container that IsOutboxVisible toggles.
		card.SetValue(CollapsibleCardControl.CardContentProperty, cardContent);
		outboxContainer.Children.Add(card);
		root.Children.Add(outboxContainer);

		return root;
	}
}
