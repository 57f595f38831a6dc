/*
 * Builds two printer settings sections in code, each a vertical stack whose controls bind by
 * property name to the SettingsViewModel that the view inherits as its binding context. The fiscal
 * section gathers vendor, host and port inputs, then offers a test button and shows its result.
 * The printers section repeats one row per item of Printers. Those rows mix bindings to the row
 * item itself with commands that live on the view model above it.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    internal View CreateFiscalPrinterSection()
    {
        var vendorPicker = new Picker();
        vendorPicker.SetBinding(Picker.ItemsSourceProperty, new Binding(nameof(SettingsViewModel.FiscalVendors)));
        // Picker.SelectedItem binds two-way by default, so choosing a vendor writes FiscalVendor
        // back to the view model.
        vendorPicker.SetBinding(Picker.SelectedItemProperty, new Binding(nameof(SettingsViewModel.FiscalVendor)));

        var hostEntry = new Entry();
        hostEntry.SetBinding(Entry.TextProperty, new Binding(nameof(SettingsViewModel.FiscalHost)));
        hostEntry.SetBinding(Entry.PlaceholderProperty, Tr("mobile.settings.printing.fiscal.host"));

        var portEntry = new Entry();
        portEntry.SetBinding(Entry.TextProperty, new Binding(nameof(SettingsViewModel.FiscalPort)));
        portEntry.SetBinding(Entry.PlaceholderProperty, Tr("mobile.settings.printing.fiscal.port"));

        var incompleteLabel = new Label();
        incompleteLabel.SetBinding(Label.TextProperty, Tr("mobile.settings.printing.fiscal.incomplete"));
        // The warning is shown only while IsFiscalIncomplete is true and takes no layout space
        // otherwise.
        incompleteLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsFiscalIncomplete)));

        var testFiscalButton = new Button();
        testFiscalButton.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.test"));
        // The inverted binding disables the button while IsTestingFiscal is true, so another tap
        // cannot start a second test while one is running.
        testFiscalButton.SetBinding(VisualElement.IsEnabledProperty,
            new Binding(nameof(SettingsViewModel.IsTestingFiscal), converter: new InvertedBoolConverter()));
        testFiscalButton.SetBinding(Button.CommandProperty, new Binding(nameof(SettingsViewModel.TestFiscalPrinterCommand)));

        var testResultLabel = new Label();
        testResultLabel.SetBinding(Label.TextProperty, new Binding(nameof(SettingsViewModel.FiscalTestResult)));
        // The label stays hidden while FiscalTestResult is null or empty, so no blank line appears
        // before the first test.
        testResultLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding(nameof(SettingsViewModel.FiscalTestResult), converter: new IsStringNotNullOrEmptyConverter()));

        // The order of the children sets the top-to-bottom order on screen.
        return new VerticalStackLayout
        {
            Children =
            {
                vendorPicker,
                hostEntry,
                portEntry,
                incompleteLabel,
                testFiscalButton,
                testResultLabel
            }
        };
    }

    internal View CreatePrintersSection()
    {
        // Each row ends in the row actions of CreatePrinterRowTemplate: its test result and the
        // configure, set-default and remove buttons.
        var rowActions = CreatePrinterRowTemplate();
        var printersView = new VerticalStackLayout();
        // The factory runs once per printer, and each generated row gets its PrinterRow item as
        // binding context, so the plain bindings below resolve against that row.
        BindableLayout.SetItemTemplate(printersView, new DataTemplate(() =>
            {
                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(PrinterRow.Name)));

                var kindLabel = new Label();
                kindLabel.SetBinding(Label.TextProperty, new Binding(nameof(PrinterRow.KindLabel)));

                var detailLabel = new Label();
                detailLabel.SetBinding(Label.TextProperty, new Binding(nameof(PrinterRow.Detail)));

                var defaultCheckBox = new CheckBox();
                defaultCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(PrinterRow.IsDefault)));

                var testPrintButton = new Button();
                testPrintButton.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.test"));
                testPrintButton.SetBinding(VisualElement.IsEnabledProperty,
                    new Binding(nameof(PrinterRow.IsTesting), converter: new InvertedBoolConverter()));
                // TestPrintCommand lives on the view model rather than on the row, so the binding
                // walks up to the nearest ancestor whose BindingContext is a SettingsViewModel.
                testPrintButton.SetBinding(Button.CommandProperty,
                    new Binding(nameof(SettingsViewModel.TestPrintCommand),
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(SettingsViewModel))));
                // The "." path passes the row object itself as the parameter, which tells the
                // shared command which printer to test.
                testPrintButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

                // CreateContent builds fresh action controls for each row, so no view instance is
                // shared between rows.
                return new VerticalStackLayout
                {
                    Children =
                    {
                        nameLabel,
                        kindLabel,
                        detailLabel,
                        defaultCheckBox,
                        testPrintButton,
                        (View)rowActions.CreateContent()
                    }
                };
            }));
        // The whole list is hidden while HasPrinters is false.
        printersView.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(SettingsViewModel.HasPrinters)));
        // BindableLayout adds and removes rows when Printers raises collection-change
        // notifications.
        printersView.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(SettingsViewModel.Printers)));

        return printersView;
    }
}
