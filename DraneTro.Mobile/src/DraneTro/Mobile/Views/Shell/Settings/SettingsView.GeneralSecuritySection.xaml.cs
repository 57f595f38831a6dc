/*
 * Builds the security part of the settings view's General page in code: it returns a layout tree
 * whose text, visibility and controls are bound by property name to SettingsViewModel. Biometric
 * unlock controls come first, then the locking controls, which only show once a PIN exists, with a
 * hint shown instead while none is set. The switches, picker and stepper use two-way bindings, so
 * user changes are written straight back to the view model.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
	internal View BuildGeneralSecuritySection()
	{
		var section = new VerticalStackLayout();
		section.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsGeneralPage));

		var securityContent = new VerticalStackLayout();
		// A child only shows while its parent is visible, so this inner layout also needs
		// IsGeneralPage to be true.
		securityContent.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsGeneralPage));

		// Biometric unlock
		var biometricRow = new HorizontalStackLayout();
		biometricRow.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsBiometricRowVisible));

		var biometricSwitch = new Switch();
		biometricSwitch.SetBinding(Switch.IsToggledProperty, nameof(SettingsViewModel.IsBiometricEnabled), BindingMode.TwoWay);
		biometricRow.Children.Add(biometricSwitch);

		var biometricUnavailableNote = new Label();
		biometricUnavailableNote.SetBinding(Label.TextProperty, nameof(SettingsViewModel.BiometricUnavailableNote));
		biometricUnavailableNote.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsBiometricUnavailableNoteVisible));

		var biometricError = new Label();
		biometricError.SetBinding(Label.TextProperty, nameof(SettingsViewModel.BiometricError));
		// The converter turns the error text into visibility: null or an empty string hides the
		// label, and any other text shows it.
		biometricError.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.BiometricError), converter: new IsStringNotNullOrEmptyConverter());

		securityContent.Children.Add(biometricRow);
		securityContent.Children.Add(biometricUnavailableNote);
		securityContent.Children.Add(biometricError);

		// Locking, only offered once a PIN is set
		var lockOnBackgroundRow = new HorizontalStackLayout();
		// HasPin and HasNoPin drive opposite rows here: the lock rows appear with a PIN, and
		// noPinHint appears without one.
		lockOnBackgroundRow.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.HasPin));

		var autoLockRow = new VerticalStackLayout();
		autoLockRow.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.HasPin));

		var lockOnBackgroundSwitch = new Switch();
		lockOnBackgroundSwitch.SetBinding(Switch.IsToggledProperty, nameof(SettingsViewModel.IsLockOnBackgroundEnabled), BindingMode.TwoWay);
		lockOnBackgroundRow.Children.Add(lockOnBackgroundSwitch);

		var autoLockModePicker = new Picker();
		// ItemsSource is bound before SelectedItem so that the initial selection can be matched
		// against an existing list.
		autoLockModePicker.SetBinding(Picker.ItemsSourceProperty, nameof(SettingsViewModel.AutoLockModeOptions));
		autoLockModePicker.SetBinding(Picker.SelectedItemProperty, nameof(SettingsViewModel.SelectedAutoLockMode), BindingMode.TwoWay);
		autoLockRow.Children.Add(autoLockModePicker);

		var autoLockTimeoutStepper = new Stepper();
		// Stepper keeps Value within Minimum and Maximum, and the two-way binding writes any
		// clamped value back to AutoLockTimeoutSeconds. Maximum is not bound, so it is raised past
		// the control's default to keep any stored timeout intact.
		autoLockTimeoutStepper.Maximum = double.MaxValue;
		// Minimum is bound before Value so the incoming timeout is checked against it. For
		// example, with a minimum of 30, a stored 10 becomes 30.
		autoLockTimeoutStepper.SetBinding(Stepper.MinimumProperty, nameof(SettingsViewModel.MinimumAutoLockTimeoutSeconds));
		autoLockTimeoutStepper.SetBinding(Stepper.ValueProperty, nameof(SettingsViewModel.AutoLockTimeoutSeconds), BindingMode.TwoWay);
		// The timeout stepper shows only for the custom mode, and only while HasPin also keeps its
		// parent row visible.
		autoLockTimeoutStepper.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsCustomAutoLock));
		autoLockRow.Children.Add(autoLockTimeoutStepper);

		var lockSummary = new Label();
		lockSummary.SetBinding(Label.TextProperty, nameof(SettingsViewModel.LockSummary));

		var noPinHint = new Label();
		noPinHint.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.HasNoPin));

		securityContent.Children.Add(lockOnBackgroundRow);
		securityContent.Children.Add(autoLockRow);
		securityContent.Children.Add(lockSummary);
		securityContent.Children.Add(noPinHint);

		section.Children.Add(securityContent);

		var generalFooter = new VerticalStackLayout();
		generalFooter.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsGeneralPage));
		// The footer is added after the security content, so it stays at the bottom of the
		// section.
		section.Children.Add(generalFooter);

		return section;
	}
}
