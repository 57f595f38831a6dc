/*
 * Builds the printer settings panel in code: code page and text encoding pickers, a paper width
 * field, an error message and cancel and save buttons, each bound to SettingsViewModel through
 * typed lambda paths. The method sets no binding context, so the bindings resolve against the
 * context the panel inherits once it is placed in the view.
 */
using Microsoft.Maui.Controls;

using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
	private View CreatePrinterConfigView()
	{
		var codePagePicker = new Picker();
		codePagePicker.SetBinding(Picker.ItemsSourceProperty, static (SettingsViewModel source) => source.CodePageOptions);
		// Picker.SelectedItem binds two-way by default, so a choice made here is written back to
		// the view model without an explicit mode.
		codePagePicker.SetBinding(Picker.SelectedItemProperty, static (SettingsViewModel source) => source.SelectedCodePageOption);

		var customCodePageEntry = new Entry();
		// The entry appears only while the view model reports that the custom code page option is
		// chosen.
		customCodePageEntry.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel source) => source.IsCodePageCustom);
		customCodePageEntry.SetBinding(Entry.TextProperty, static (SettingsViewModel source) => source.CustomCodePage, BindingMode.TwoWay);

		var textEncodingPicker = new Picker();
		textEncodingPicker.SetBinding(Picker.ItemsSourceProperty, static (SettingsViewModel source) => source.TextEncodingOptions);
		textEncodingPicker.SetBinding(Picker.SelectedItemProperty, static (SettingsViewModel source) => source.SelectedTextEncodingOption);

		var customTextEncodingEntry = new Entry();
		customTextEncodingEntry.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel source) => source.IsTextEncodingCustom);
		customTextEncodingEntry.SetBinding(Entry.TextProperty, static (SettingsViewModel source) => source.CustomTextEncoding, BindingMode.TwoWay);

		var paperWidthEntry = new Entry();
		paperWidthEntry.SetBinding(Entry.TextProperty, static (SettingsViewModel source) => source.PrinterPaperWidth, BindingMode.TwoWay);

		var errorLabel = new Label();
		// A hidden child takes no space in a VerticalStackLayout, so the panel closes up while
		// there is no error.
		errorLabel.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel source) => source.HasPrinterConfigError);
		errorLabel.SetBinding(Label.TextProperty, static (SettingsViewModel source) => source.PrinterConfigError);

		var cancelButton = new Button();
		// The explicit ICommand return type gives the binding the type that CommandProperty
		// expects.
		cancelButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel source) => source.CancelPrinterConfigCommand);

		var saveButton = new Button();
		saveButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel source) => source.SavePrinterConfigCommand);

		// Two star columns split the width equally, with cancel in the left column and save in the
		// right.
		var buttons = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star),
			},
		};
		buttons.Add(cancelButton, 0, 0);
		buttons.Add(saveButton, 1, 0);

		return new VerticalStackLayout
		{
			Children =
			{
				codePagePicker,
				customCodePageEntry,
				textEncodingPicker,
				customTextEncodingEntry,
				paperWidthEntry,
				errorLabel,
				buttons,
			},
		};
	}
}
