/*
 * Builds the printer part of the settings screen in code rather than XAML.
 * CreatePrinterRowTemplate makes a template whose binding context is a PrinterRow, and
 * CreatePrinterScanSection makes the scan controls, which bind to the inherited SettingsViewModel.
 * Row buttons reach the view model's commands through the shared ViewModelSource and pass their
 * own row as the command parameter.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Extensions.Logging;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
   #region PROPERTIES
   #endregion

   #region PRINTER LAYOUT

   /// <summary>
   /// Inside a row template the binding context is the PrinterRow, so command bindings use this
   /// source to walk up to the nearest ancestor whose BindingContext is a SettingsViewModel. Being
   /// static, one instance serves every row.
   /// </summary>
   private static readonly RelativeBindingSource ViewModelSource =
      new(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(SettingsViewModel));

   /// <summary>
   /// The factory lambda runs once per realized row, so each row gets its own label and buttons
   /// rather than sharing controls.
   /// </summary>
   private DataTemplate CreatePrinterRowTemplate() => new(() =>
   {
      var testResultLabel = new Label { FontSize = 12 };
      testResultLabel.SetBinding(Label.TextProperty, static (PrinterRow row) => row.TestResult);
      // The converter hides the label while TestResult is null or empty, so rows without a test
      // result show no blank line.
      testResultLabel.SetBinding(VisualElement.IsVisibleProperty, static (PrinterRow row) => row.TestResult,
         converter: new IsStringNotNullOrEmptyConverter());

      var configureButton = new Button();
      configureButton.SetBinding(Button.TextProperty, Tr("settings.printers.configs.edit"));
      configureButton.SetBinding(VisualElement.IsVisibleProperty, static (PrinterRow row) => row.CanConfigure);
      configureButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel vm) => vm.ConfigurePrinterCommand,
         source: ViewModelSource);
      // Passing the row itself lets the single shared view model command know which printer was
      // tapped.
      configureButton.SetBinding(Button.CommandParameterProperty, static (PrinterRow row) => row);

      var setDefaultButton = new Button();
      setDefaultButton.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.makeDefault"));
      // The inverted flag shows this button only on non-default rows. For example, IsDefault true
      // becomes false, so the default printer's row hides the button.
      setDefaultButton.SetBinding(VisualElement.IsVisibleProperty, static (PrinterRow row) => row.IsDefault,
         converter: new InvertedBoolConverter());
      setDefaultButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel vm) => vm.SetDefaultPrinterCommand,
         source: ViewModelSource);
      setDefaultButton.SetBinding(Button.CommandParameterProperty, static (PrinterRow row) => row);

      var removeButton = new Button();
      removeButton.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.remove"));
      // The remove button has no visibility binding, so every row shows it.
      removeButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel vm) => vm.RemovePrinterCommand,
         source: ViewModelSource);
      removeButton.SetBinding(Button.CommandParameterProperty, static (PrinterRow row) => row);

      return new VerticalStackLayout
      {
         Spacing = 4,
         Children =
         {
            testResultLabel,
            new HorizontalStackLayout
            {
               Spacing = 8,
               Children = { configureButton, setDefaultButton, removeButton }
            }
         }
      };
   });

   private View CreatePrinterScanSection()
   {
      // These bindings give no source, so they resolve against the view's own BindingContext,
      // which must be the SettingsViewModel.
      var scanButton = new Button();
      scanButton.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.scan"));
      // The button is disabled while IsScanningPrinters is true, which blocks a second scan from
      // starting before the first ends. The indicator below follows the same flag.
      scanButton.SetBinding(VisualElement.IsEnabledProperty, static (SettingsViewModel vm) => vm.IsScanningPrinters,
         converter: new InvertedBoolConverter());
      scanButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel vm) => vm.ScanForPrintersCommand);

      var syncButton = new Button();
      syncButton.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.sync"));
      // The sync button has no enabled binding, so it stays usable during a scan.
      syncButton.SetBinding(Button.CommandProperty, static System.Windows.Input.ICommand (SettingsViewModel vm) => vm.SyncPrintersFromServerCommand);

      var scanIndicator = new ActivityIndicator();
      scanIndicator.SetBinding(ActivityIndicator.IsRunningProperty, static (SettingsViewModel vm) => vm.IsScanningPrinters);
      scanIndicator.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.IsScanningPrinters);

      var statusLabel = new Label { FontSize = 12 };
      statusLabel.SetBinding(Label.TextProperty, static (SettingsViewModel vm) => vm.PrintingStatus);
      // The status label takes no space while PrintingStatus is empty.
      statusLabel.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.PrintingStatus,
         converter: new IsStringNotNullOrEmptyConverter());

      var discoveredHeader = new Label { FontAttributes = FontAttributes.Bold };
      discoveredHeader.SetBinding(Label.TextProperty, Tr("mobile.settings.printing.discovered"));
      // The header appears only while HasDiscoveredPrinters is true.
      discoveredHeader.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.HasDiscoveredPrinters);

      return new VerticalStackLayout
      {
         Spacing = 8,
         Children =
         {
            new HorizontalStackLayout
            {
               Spacing = 8,
               Children = { scanButton, syncButton, scanIndicator }
            },
            statusLabel,
            discoveredHeader
         }
      };
   }

   #endregion
}
