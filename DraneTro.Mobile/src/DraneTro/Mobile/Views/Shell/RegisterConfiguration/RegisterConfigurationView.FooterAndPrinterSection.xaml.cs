/*
 * Builds the footer and printer section of the register configuration screen in code. A data
 * template shows each footer preview line as a label whose alignment and font size follow boolean
 * flags on the bound line. A factory method stacks controls that bind through the view model's
 * Config to a footer-editor command, printer summaries, a shared printer list, two selections and
 * an error message. The caller supplies the converter that turns that error into visibility.
 */
namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.Settings;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;

public partial class RegisterConfigurationView(RegisterConfigurationViewModel? viewModel) : BaseShellView<RegisterConfigurationViewModel>(viewModel), IRegisterConfigurationView
{
    /// <summary>
    /// Passes null to the primary constructor, so no view model is handed to the base view from
    /// here.
    /// </summary>
    public RegisterConfigurationView() : this(null) { }

    internal static DataTemplate CreateFooterPreviewLineTemplate() => new(() =>
    {
        var line = new Label();

        // With neither IsLeft nor IsRight set, the label keeps its default horizontal alignment.
        line.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = BindingBase.Create(static (FooterPreviewLine l) => l.IsLeft),
            Value = true,
            Setters = { new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start } }
        });
        line.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = BindingBase.Create(static (FooterPreviewLine l) => l.IsRight),
            Value = true,
            Setters = { new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.End } }
        });
        // IsSmall gives 11 and IsLarge gives 18; with neither flag set, the label keeps its
        // default font size.
        line.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = BindingBase.Create(static (FooterPreviewLine l) => l.IsSmall),
            Value = true,
            Setters = { new Setter { Property = Label.FontSizeProperty, Value = 11d } }
        });
        line.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = BindingBase.Create(static (FooterPreviewLine l) => l.IsLarge),
            Value = true,
            Setters = { new Setter { Property = Label.FontSizeProperty, Value = 18d } }
        });

        return line;
    });

    internal static View CreateFooterAndPrinterSection(IValueConverter errorVisibilityConverter)
    {
        var openFooterEditor = new Button();
        // Each path goes through Config?. so a null Config makes the binding resolve to null
        // rather than throw.
        openFooterEditor.SetBinding(Button.CommandProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.OpenFooterEditorCommand);

        var receiptPrinterSummary = new Label();
        receiptPrinterSummary.SetBinding(Label.TextProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.ReceiptPrinterSummary);

        var receiptPrinter = new Picker();
        receiptPrinter.SetBinding(Picker.ItemsSourceProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.PrinterOptions);
        receiptPrinter.SetBinding(Picker.SelectedItemProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.SelectedReceiptPrinter);

        var receiptPrinterError = new Label();
        receiptPrinterError.SetBinding(Label.TextProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.ReceiptPrinterError);
        // The same ReceiptPrinterError value drives both the text and, through the caller's
        // converter, whether the label shows.
        receiptPrinterError.SetBinding(VisualElement.IsVisibleProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.ReceiptPrinterError, converter: errorVisibilityConverter);

        var preCheckPrinterSummary = new Label();
        preCheckPrinterSummary.SetBinding(Label.TextProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.PreCheckPrinterSummary);

        var preCheckPrinter = new Picker();
        // Both pickers read the same PrinterOptions list but write to separate selections, so the
        // two choices are independent.
        preCheckPrinter.SetBinding(Picker.ItemsSourceProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.PrinterOptions);
        preCheckPrinter.SetBinding(Picker.SelectedItemProperty, static (RegisterConfigurationViewModel vm) => vm.Config?.SelectedPreCheckPrinter);

        // The order of Children is the top-to-bottom order on screen; only the receipt printer has
        // an error label.
        return new VerticalStackLayout
        {
            Children =
            {
                openFooterEditor,
                receiptPrinterSummary,
                receiptPrinter,
                receiptPrinterError,
                preCheckPrinterSummary,
                preCheckPrinter
            }
        };
    }
}
