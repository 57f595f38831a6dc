/*
 * Builds the register configuration page in code once the XAML has loaded: each section is
 * assembled, captioned and appended to Sections, and then three dialogs are appended to Root so
 * that they cover the page. Every control binds to a path under "Config" on the inherited binding
 * context, so nothing here holds settings state itself. Captioned walks a finished section and
 * inserts one translated caption per switch or picker, so each call's keys must follow the
 * section's control order and count. The order of the calls matters only in that the named
 * elements exist once InitializeComponent returns, and later Root children draw above earlier
 * ones.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration
{
    public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
    {
        /// <summary>
        /// Parameterless constructor; the view model type comes from the BaseShellView generic
        /// argument, not from a parameter.
        /// </summary>
        public RegisterConfigurationView()
        {
            // Loads the XAML layout; named elements are null until this call returns.
            InitializeComponent();

            // The cast lets buttons and the error label be appended below the generated content,
            // and it throws if that content is not a Layout.
            var orders = (Layout)CreateOrdersConfigurationContent();
            // The order types open only while order types are on, so the button is enabled only then.
            var openOrderTypes = CommandButton("ordersConfig.orderTypes.title", "Config.OpenOrderTypesCommand");
            openOrderTypes.SetBinding(IsEnabledProperty, new Binding("Config.IsOrderTypeEnabled"));
            orders.Add(openOrderTypes);
            orders.Add(ErrorLabel("Config.FieldsError"));
            // Six keys are passed, one for each switch or picker the orders content holds in tree
            // order. A shorter key list would make Captioned index past its end.
            Sections.Add(Captioned(orders, "ordersConfig.fields.table", "ordersConfig.fields.guests", "ordersConfig.fields.pager",
                "ordersConfig.fields.readyBy", "ordersConfig.fields.orderType", "ordersConfig.orderType.default"));
            // Sections appear top to bottom in the order they are added here.
            Sections.Add(CreateChecksSection());
            Sections.Add(CreatePaymentMethodsRow());
            Sections.Add(CreateFooterSection());
            Sections.Add(CreatePrintersSection());
            Sections.Add(Captioned(BuildPreCheckSection(), "ordersConfig.preCheckPrinter.bigNumber"));
            Sections.Add(Captioned(BuildFiscalSection(), "fiscalday.settings.enforced", "fiscalday.settings.marketplaceForm"));

            // Later children of the root draw over the sections: each dialog lies over the page while it is open.
            var orderTypes = CreateOrderTypesDialog();
            // The dialog's first child is its scrim-wide dismiss button, and it is cast here so it
            // can get the close command.
            orderTypes.SetBinding(IsVisibleProperty, OrderTypesDialogOpenBinding());
            ((Button)orderTypes[0]).SetBinding(Button.CommandProperty, OrderTypesDialogDismissBinding());
            // The payment methods dialog follows the same shape: a Grid whose first child is the
            // dismiss button.
            var paymentMethods = (Grid)new PaymentMethodsDialogFactory().Build();
            paymentMethods.SetBinding(IsVisibleProperty, PaymentMethodsDialogOpenBinding());
            ((Button)paymentMethods[0]).SetBinding(Button.CommandProperty, PaymentMethodsDialogDismissBinding());
            Root.Add(orderTypes);
            Root.Add(paymentMethods);
            // Added last, so the footer editor draws above the other two dialogs if more than one
            // is open.
            Root.Add(CreateFooterEditorDialog());
        }

        /// <summary>
        /// The fiscal requirements: multi-check, courses, split receipt, payment first, overpay with
        /// its modifier, and the NIP row where the country has one.
        /// </summary>
        private View CreateChecksSection()
        {
            var modifier = new Picker();
            modifier.SetBinding(Picker.ItemsSourceProperty, new Binding("Config.OverpayModifierOptions"));
            // TwoWay so a picked modifier is written back to Config.
            modifier.SetBinding(Picker.SelectedItemProperty, new Binding("Config.SelectedOverpayModifier", BindingMode.TwoWay));
            var none = new Label { Style = (Style)LookupResource("SettingsRowHint") };
            none.SetBinding(Label.TextProperty, Tr("ordersConfig.checks.overpayModifier.none"));
            // The hint replaces the picker's meaning when there are no modifiers to choose, but
            // the picker itself stays in the layout.
            none.SetBinding(IsVisibleProperty, new Binding("Config.HasNoOverpayModifiers"));
            // Hidden until its binding shows it, so showing it is seen: the modifier choices are readied then.
            var overpayModifier = new VerticalStackLayout { IsVisible = false, Children = { modifier, none } };
            overpayModifier.SetBinding(IsVisibleProperty, new Binding("Config.IsOverpayEnabled"));
            overpayModifier.PropertyChanged += (_, e) =>
            {
                // Fires only on a change to visible, so the modifier options are requested each
                // time overpay is switched on. The returned task is discarded, so the handler does
                // not wait for it.
                if (e.PropertyName == nameof(IsVisible) && overpayModifier.IsVisible && overpayModifier.BindingContext is RegisterConfigurationViewModel vm)
                    _ = vm.Config.EnsureOverpayModifiersAsync();
            };
            // Wrapping the switch lets Captioned put its caption inside this layout, so the
            // caption hides together with the row.
            var nip = new VerticalStackLayout { Children = { BoundSwitch("Config.IsNipEnabled") } };
            nip.SetBinding(IsVisibleProperty, new Binding("Config.IsNipRowVisible"));
            var checks = new VerticalStackLayout
            {
                BoundSwitch("Config.IsMultiCheckEnabled"), BoundSwitch("Config.IsCoursesEnabled"), BoundSwitch("Config.IsSplitReceiptEnabled"),
                BoundSwitch("Config.IsPaymentFirstRequired"), BoundSwitch("Config.IsOverpayEnabled"), overpayModifier, nip, ErrorLabel("Config.ChecksError"),
            };
            // Seven keys match the seven controls in tree order: five switches, the modifier
            // picker inside its wrapper, and the NIP switch. The picker's caption lands inside the
            // wrapper and hides with it when overpay is off.
            return Captioned(checks, "ordersConfig.checks.multiCheck", "ordersConfig.checks.courses", "ordersConfig.checks.splitReceipt",
                "ordersConfig.checks.paymentFirst", "ordersConfig.checks.overpay", "ordersConfig.checks.overpayModifier", "ordersConfig.checks.nip");
        }

        /// <summary>The enabled payment methods and the button that opens their dialog.</summary>
        private View CreatePaymentMethodsRow()
        {
            var methods = new Label();
            methods.SetBinding(Label.TextProperty, new Binding("Config.EnabledPaymentMethodsLabel"));
            // Text is bound per method list, and the button's command comes from Config.
            return new VerticalStackLayout { methods, CommandButton("ordersConfig.paymentMethods.title", "Config.OpenPaymentMethodsCommand") };
        }

        /// <summary>The receipt footer's summary, its preview line by line, and the button that opens its editor.</summary>
        private View CreateFooterSection()
        {
            var summary = new Label();
            summary.SetBinding(Label.TextProperty, new Binding("Config.FooterBlocksSummary"));
            var preview = new VerticalStackLayout();
            preview.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Config.FooterPreview"));
            // Each preview item is rendered by the footer line template, one line per entry in
            // FooterPreview.
            BindableLayout.SetItemTemplate(preview, CreateFooterLineTemplate());
            // The preview hides when there are no blocks, while the summary and edit button stay
            // visible.
            preview.SetBinding(IsVisibleProperty, new Binding("Config.HasFooterBlocks"));
            return new VerticalStackLayout { summary, preview, CommandButton("ordersConfig.footerBlocks.edit", "Config.OpenFooterEditorCommand") };
        }

        /// <summary>The receipt and pre-check printers, each with its summary; the receipt printer's error under its picker.</summary>
        private View CreatePrintersSection()
        {
            // Both printer pickers share the same option list and differ only in which selection
            // path they write to.
            Picker PrinterPicker(string selectedPath)
            {
                var picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, new Binding("Config.PrinterOptions"));
                // TwoWay so the chosen printer is stored in Config.
                picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedPath, BindingMode.TwoWay));
                return picker;
            }
            Label Summary(string path)
            {
                var label = new Label { Style = (Style)LookupResource("SettingsRowHint") };
                label.SetBinding(Label.TextProperty, new Binding(path));
                return label;
            }
            var printers = new VerticalStackLayout
            {
                PrinterPicker("Config.SelectedReceiptPrinter"), Summary("Config.ReceiptPrinterSummary"), ErrorLabel("Config.ReceiptPrinterError"),
                PrinterPicker("Config.SelectedPreCheckPrinter"), Summary("Config.PreCheckPrinterSummary"),
            };
            // Two keys for the two pickers, in order: receipt, then pre-check.
            return Captioned(printers, "ordersConfig.receiptPrinter.title", "ordersConfig.preCheckPrinter.title");
        }

        /// <summary>
        /// The footer editor over the page: each block's text above its align, size, move and remove
        /// buttons, the button that adds a block, and cancel and save.
        /// </summary>
        private View CreateFooterEditorDialog()
        {
            var save = new Button { Style = (Style)LookupResource("UiBtnAction") };
            save.SetBinding(Button.TextProperty, Tr("settings.printers.footerBlocks.save"));
            // Save and cancel use separate command bindings, and cancel shares its close binding
            // with the scrim's dismiss button.
            save.SetBinding(Button.CommandProperty, CreateSaveFooterBlocksCommandBinding());
            var cancel = new Button { Style = (Style)LookupResource("UiBtnGhost") };
            cancel.SetBinding(Button.TextProperty, Tr("settings.printers.footerBlocks.cancel"));
            cancel.SetBinding(Button.CommandProperty, CreateCloseFooterEditorCommandBinding());

            // The row template is built once and then inflated again for every block.
            var blockButtons = CreateFooterBlockRowTemplate(save);
            // The nine faces map by index onto the first nine buttons of each inflated row.
            // Entries ending in ".png" become images and the rest become text, so the S, M and L
            // size buttons show letters.
            string[] faces = ["text_align_left_icon.png", "text_align_center_icon.png", "text_align_right_icon.png", "S", "M", "L",
                "chevron_up_icon.png", "chevron_down_icon.png", "trash_icon.png"];
            var rows = new VerticalStackLayout { Spacing = 16 };
            rows.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Config.FooterEditRows"));
            BindableLayout.SetItemTemplate(rows, new DataTemplate(() =>
            {
                var text = new Editor();
                // TwoWay so edits go into the row's Text while the dialog is open.
                text.SetBinding(Editor.TextProperty, new Binding("Text", BindingMode.TwoWay));
                text.SetBinding(Editor.PlaceholderProperty, Tr("settings.printers.footerBlocks.blockText.placeholder"));
                // A fresh button row is created for each item, so rows do not share controls.
                var buttons = (Layout)blockButtons.CreateContent();
                for (var i = 0; i < faces.Length; i++)
                {
                    if (faces[i].EndsWith(".png")) ((Button)buttons[i]).ImageSource = faces[i];
                    else ((Button)buttons[i]).Text = faces[i];
                }
                return new VerticalStackLayout { text, buttons };
            }));
            var title = new Label { Style = (Style)LookupResource("ConfirmDialogTitle") };
            title.SetBinding(Label.TextProperty, Tr("settings.printers.footerBlocks.dialogTitle"));
            var empty = new Label { Style = (Style)LookupResource("SettingsRowHint") };
            empty.SetBinding(Label.TextProperty, Tr("settings.printers.footerBlocks.empty"));
            // Shown only while the edit list is empty, in place of rows.
            empty.SetBinding(IsVisibleProperty, new Binding("Config.HasNoFooterEditRows"));
            var add = CreateAddFooterBlockButton();
            add.SetBinding(Button.TextProperty, Tr("settings.printers.footerBlocks.addBlock"));

            var dismiss = new Button { Style = (Style)LookupResource("DialogDismiss") };
            dismiss.SetBinding(Button.CommandProperty, CreateCloseFooterEditorCommandBinding());
            var body = new VerticalStackLayout { Padding = new Thickness(24, 16), Spacing = 16, Children = { title, empty, rows, add, new HorizontalStackLayout { cancel, save } } };
            // The dismiss button is the first child, so it lies behind the surface and closes the
            // editor only for taps outside it. The ScrollView keeps a long block list inside the
            // surface.
            var dialog = new Grid { Style = (Style)LookupResource("DialogScrim"), Children = { dismiss, new Border { Style = (Style)LookupResource("OfferDialogSurface"), Content = new ScrollView { Content = body } } } };
            dialog.SetBinding(IsVisibleProperty, new Binding("Config.IsFooterEditorOpen"));
            return dialog;
        }

        /// <summary>
        /// Puts a caption above each switch and picker of a part, in the order the part holds them,
        /// and has each picker show its option's label.
        /// </summary>
        private View Captioned(View part, params string[] keys)
        {
            // The descendants are copied to a list before any caption is inserted, so inserting
            // captions does not disturb the walk, and captions (Labels) are never captioned
            // themselves.
            var controls = part.GetVisualTreeDescendants().OfType<View>().Where(v => v is Switch or Picker).ToList();
            for (var i = 0; i < controls.Count; i++)
            {
                // Each picker option must expose a Label property for its text to display.
                if (controls[i] is Picker picker) picker.ItemDisplayBinding = new Binding("Label");
                var caption = new Label { Style = (Style)LookupResource("SettingsRowTitle") };
                caption.SetBinding(Label.TextProperty, Tr(keys[i]));
                var layout = (Layout)controls[i].Parent;
                // The caption goes directly before its control in the control's own parent, which
                // must be a Layout, so it shows and hides with that parent.
                layout.Insert(layout.IndexOf(controls[i]), caption);
            }
            return part;
        }

        private static Switch BoundSwitch(string path)
        {
            var toggle = new Switch();
            // TwoWay so toggling writes the setting back to Config.
            toggle.SetBinding(Switch.IsToggledProperty, new Binding(path, BindingMode.TwoWay));
            return toggle;
        }

        private static Button CommandButton(string textKey, string commandPath)
        {
            var button = CreateCommandButton(commandPath);
            // Text is translated and bound, while the command binding comes from
            // CreateCommandButton.
            button.SetBinding(Button.TextProperty, Tr(textKey));
            return button;
        }

        /// <summary>An error text, shown only while there is one.</summary>
        private static Label ErrorLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(path));
            // The converter makes the label visible only for a non-null, non-empty error string.
            label.SetBinding(IsVisibleProperty, new Binding(path, converter: new IsStringNotNullOrEmptyConverter()));
            return label;
        }
    }
}
