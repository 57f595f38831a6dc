/*
 * Builds the general page of the settings view in code: a security card and a regional card,
 * stacked by CreateGeneralSettingsCards. Each card fills a vertical layout with rows from shared
 * helpers: toggle rows, adaptive rows, hint labels and separators. Values bind by path to the
 * binding context, and text binds through translation keys. The device idiom sets the layout: on
 * phones a control sits below its text, and elsewhere it sits in a right-hand column. Styles are
 * looked up by key, first in the view's resources and then in the application's.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using DraneTro.Mobile.Controls.CollapsibleCard;
using DraneTro.Mobile.Controls.SecondsInput;
using DraneTro.Mobile.Controls.SelectDropdown;
using DraneTro.Mobile.Controls.ToggleSwitch;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView, IDisposable
{
	/// <summary>
	/// Read afresh on each access, but only while rows are built, so a row keeps the layout chosen
	/// when it was created.
	/// </summary>
	private static bool IsPhoneIdiom => DeviceInfo.Idiom == DeviceIdiom.Phone;

	/// <summary>
	/// Both cards bind their visibility to IsGeneralPage, so the two are shown or hidden together.
	/// </summary>
	private Layout CreateGeneralSettingsCards()
	{
		var cards = new VerticalStackLayout { Spacing = 16 };
		cards.Children.Add(CreateSecurityCard());
		cards.Children.Add(CreateRegionalCard());
		return cards;
	}

	private CollapsibleCard CreateSecurityCard()
	{
		var card = new CollapsibleCard();
		card.SetValue(CollapsibleCard.IconProperty, ImageSource.FromFile("locked_icon.png"));
		card.SetBinding(CollapsibleCard.TitleProperty, Translated("settings.security.title"));
		card.SetBinding(CollapsibleCard.DescriptionProperty, Translated("settings.security.description"));
		card.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsGeneralPage"));

		var content = new VerticalStackLayout();

		var biometricRow = CreateToggleRow("mobile.settings.biometric.title", "mobile.settings.biometric.hint", "IsBiometricEnabled");
		biometricRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBiometricRowVisible"));
		content.Children.Add(biometricRow);

		// Visibility comes from its own flag, not from whether the note text is empty.
		var biometricNote = CreateHintLabel(new Thickness(16, 12));
		biometricNote.SetBinding(Label.TextProperty, new Binding("BiometricUnavailableNote"));
		biometricNote.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBiometricUnavailableNoteVisible"));
		content.Children.Add(biometricNote);

		var biometricError = new Label
		{
			Margin = new Thickness(16, 0, 16, 12),
			Style = FindStaticResource("ErrorText") as Style,
			HorizontalTextAlignment = TextAlignment.Start
		};
		biometricError.SetBinding(Label.TextProperty, new Binding("BiometricError"));
		// Binds visibility to the same BiometricError path as the text, through a converter, so
		// the label appears only while there is error text.
		biometricError.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("BiometricError", converter: FindStaticResource("IsNotNullOrEmptyConverter") as IValueConverter));
		content.Children.Add(biometricError);

		// Shares the HasPin binding with the row below it, so the divider disappears together with
		// the row it separates.
		var pinSeparator = CreateSeparator();
		pinSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPin"));
		content.Children.Add(pinSeparator);

		var lockOnBackgroundRow = CreateToggleRow("mobile.settings.lockOnBackground.title", "mobile.settings.lockOnBackground.hint", "IsLockOnBackgroundEnabled");
		lockOnBackgroundRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPin"));
		content.Children.Add(lockOnBackgroundRow);

		content.Children.Add(CreateSeparator());

		// Items come from AutoLockModeOptions and each shows its Label property. The width of 200
		// applies only off phones, as CreateDropdown shows.
		var autoLockModes = CreateDropdown(200, "AutoLockModeOptions", "Label", "SelectedAutoLockMode");
		content.Children.Add(CreateAdaptiveRow(new Thickness(16, 12), "settings.security.autolock", "settings.security.autolock.desc", autoLockModes));

		// On phones the input sits in column 0 under its text, so Start aligns it with that text.
		// Elsewhere End pushes it to the right edge of the auto-width column.
		var timeoutInput = new SecondsInput
		{
			HorizontalOptions = IsPhoneIdiom ? LayoutOptions.Start : LayoutOptions.End
		};
		timeoutInput.SetBinding(SecondsInput.MinimumProperty, new Binding("MinimumAutoLockTimeoutSeconds"));
		timeoutInput.SetBinding(SecondsInput.ValueProperty, new Binding("AutoLockTimeoutSeconds"));
		// The timeout can be edited only when IsCustomAutoLock is true. Its lower bound is also
		// bound, so the view model sets it.
		timeoutInput.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsCustomAutoLock"));
		content.Children.Add(CreateAdaptiveRow(new Thickness(16, 0, 16, 12), "settings.security.timeout", "settings.security.timeout.desc", timeoutInput));

		content.Children.Add(CreateSeparator());

		var lockSummary = CreateHintLabel(new Thickness(16, 12));
		lockSummary.SetBinding(Label.TextProperty, new Binding("LockSummary"));
		content.Children.Add(lockSummary);

		// Shown through HasNoPin, a separate property from HasPin, which drives the pin-dependent
		// rows above.
		var noPinNote = CreateHintLabel(new Thickness(16, 0, 16, 12));
		noPinNote.SetBinding(Label.TextProperty, Translated("mobile.settings.noPin"));
		noPinNote.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNoPin"));
		content.Children.Add(noPinNote);

		card.SetValue(CollapsibleCard.CardContentProperty, content);
		return card;
	}

	private CollapsibleCard CreateRegionalCard()
	{
		var card = new CollapsibleCard();
		card.SetValue(CollapsibleCard.IconProperty, ImageSource.FromFile("globe_icon.png"));
		card.SetBinding(CollapsibleCard.TitleProperty, Translated("settings.regional.title"));
		card.SetBinding(CollapsibleCard.DescriptionProperty, Translated("mobile.settings.appearance.desc"));
		card.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsGeneralPage"));

		var content = new VerticalStackLayout();

		var themes = CreateDropdown(150, "ThemeOptions", "Label", "SelectedThemeOption");
		content.Children.Add(CreateAdaptiveRow(new Thickness(16, 12), "mobile.settings.theme", "mobile.settings.theme.hint", themes));

		content.Children.Add(CreateSeparator());

		// Languages are listed by their NativeName property, not by a translated label.
		var languages = CreateDropdown(150, "Languages", "NativeName", "SelectedLanguage");
		content.Children.Add(CreateAdaptiveRow(new Thickness(16, 12), "settings.language", "settings.language.description", languages));

		var localOnlyNote = CreateHintLabel(new Thickness(16, 0, 16, 12));
		localOnlyNote.SetBinding(Label.TextProperty, Translated("mobile.settings.language.localOnly"));
		localOnlyNote.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLanguageLocalOnly"));
		content.Children.Add(localOnlyNote);

		card.SetValue(CollapsibleCard.CardContentProperty, content);
		return card;
	}

	/// <summary>
	/// The text goes in a star column that takes the remaining width. The toggle goes in an auto
	/// column that is only as wide as the switch, on every device idiom.
	/// </summary>
	private Grid CreateToggleRow(string titleKey, string hintKey, string toggledPath)
	{
		var row = new Grid
		{
			ColumnSpacing = 12,
			Padding = new Thickness(16, 12)
		};
		row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
		row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

		row.Children.Add(CreateRowText(titleKey, hintKey));

		var toggle = new ToggleSwitch();
		Grid.SetColumn(toggle, 1);
		toggle.SetBinding(ToggleSwitch.IsToggledProperty, new Binding(toggledPath));
		row.Children.Add(toggle);
		return row;
	}

	/// <summary>
	/// On a phone the grid gets two auto rows and one column, and the control goes to row 1, column
	/// 0. Otherwise it gets one row and two columns, and the control goes to row 0, column 1.
	/// RowSpacing therefore matters only on phones, and ColumnSpacing only elsewhere.
	/// </summary>
	private Grid CreateAdaptiveRow(Thickness padding, string titleKey, string hintKey, View control)
	{
		var row = new Grid
		{
			ColumnSpacing = 12,
			RowSpacing = 10,
			Padding = padding
		};
		row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
		row.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		if (IsPhoneIdiom)
			row.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		else
			row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

		row.Children.Add(CreateRowText(titleKey, hintKey));

		Grid.SetRow(control, IsPhoneIdiom ? 1 : 0);
		Grid.SetColumn(control, IsPhoneIdiom ? 0 : 1);
		row.Children.Add(control);
		return row;
	}

	private VerticalStackLayout CreateRowText(string titleKey, string hintKey)
	{
		var text = new VerticalStackLayout { Spacing = 2 };
		// Only the column is set here, so the text block stays in row 0 under both layouts of
		// CreateAdaptiveRow.
		Grid.SetColumn(text, 0);

		var title = new Label { Style = FindStaticResource("SettingsRowTitle") as Style };
		title.SetBinding(Label.TextProperty, Translated(titleKey));
		text.Children.Add(title);

		var hint = new Label { Style = FindStaticResource("SettingsRowHint") as Style };
		hint.SetBinding(Label.TextProperty, Translated(hintKey));
		text.Children.Add(hint);
		return text;
	}

	private static SelectDropdown CreateDropdown(double width, string itemsPath, string displayMemberPath, string selectedPath)
	{
		// A WidthRequest of -1 means no requested width, so on phones the layout sizes the
		// dropdown. Other idioms get the fixed width passed in.
		var dropdown = new SelectDropdown
		{
			WidthRequest = IsPhoneIdiom ? -1 : width
		};
		dropdown.SetBinding(SelectDropdown.ItemsSourceProperty, new Binding(itemsPath));
		// Set as a plain value rather than a binding, because it names the property to read from
		// each item, not a value on the binding context.
		dropdown.SetValue(SelectDropdown.DisplayMemberPathProperty, displayMemberPath);
		dropdown.SetBinding(SelectDropdown.SelectedItemProperty, new Binding(selectedPath));
		return dropdown;
	}

	private Label CreateHintLabel(Thickness margin)
	{
		return new Label
		{
			Margin = margin,
			Style = FindStaticResource("SettingsRowHint") as Style
		};
	}

	private BoxView CreateSeparator()
	{
		return new BoxView { Style = FindStaticResource("SettingsSeparator") as Style };
	}

	/// <summary>
	/// Looks in the view's own Resources first, so a local entry overrides an application-wide one
	/// with the same key. It returns null if neither dictionary has the key or there is no current
	/// application. Callers cast with as, so a missing key leaves a null style or converter.
	/// </summary>
	private object FindStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		return null;
	}

	/// <summary>
	/// Creates the translation markup extension in code and asks it directly for its binding, with
	/// a null service provider. Callers then apply the result with SetBinding, as they would a
	/// Binding.
	/// </summary>
	private static BindingBase Translated(string key)
	{
		var translation = new TrExtension { Key = key };
		return ((IMarkupExtension<BindingBase>)translation).ProvideValue(null);
	}
}
