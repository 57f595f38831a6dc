/*
 * Builds the printer configuration dialog in code: a scrim grid holds a dismiss button and a
 * bordered surface capped in height, and that surface holds a three-row grid with a header, a
 * scrolling body and a footer. Every element gets its style from a dynamic resource key. Its data
 * comes from bindings with no explicit source, which resolve against whatever binding context the
 * dialog inherits, so that context must expose the bound names, such as the option lists, custom
 * values, error flags and save and cancel commands. Localized text comes from TrExtension
 * bindings, and divider colors come from application resources for each theme.
 */
namespace DraneTro.Mobile.Views.Shell.Settings;

using global::Microsoft.Maui;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Xaml;
using global::Microsoft.Maui.Graphics;
using global::DraneTro.Mobile.Localization;
using SelectDropdownControl = global::DraneTro.Mobile.Controls.SelectDropdown.SelectDropdown;

    public partial class SettingsView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.Settings.SettingsViewModel>, global::DraneTro.Mobile.Views.Shell.Settings.ISettingsView
    {
        private sealed partial class DialogTemplates
        {
            /// <summary>
            /// Each call builds a fresh element tree. The dismiss button is added before the
            /// surface, and later children in the same grid cell draw above earlier ones, so the
            /// surface sits over the button.
            /// </summary>
            internal object CreatePrinterConfigDialog()
            {
                var dialog = Styled(new Grid(), "DialogScrim");

                dialog.Children.Add(Styled(new Button(), "DialogDismiss"));

                var content = new global::DraneTro.Mobile.Controls.FitContentGrid
                {
                    // Header and footer rows take their natural height and the body takes what
                    // remains, so when the surface reaches its height cap the body scrolls while
                    // the header and footer stay in view.
                    RowDefinitions = new RowDefinitionCollection(
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Star),
                        new RowDefinition(GridLength.Auto)),
                    RowSpacing = 0
                };
                // Each factory sets its own Grid.Row, so these rows come from those calls and not
                // from the order of adding.
                content.Children.Add(CreateHeader());
                content.Children.Add(CreateBody());
                content.Children.Add(CreateFooter());

                var surface = Styled(new Border { MaximumHeightRequest = 640 }, "OfferDialogSurface");
                surface.Content = content;
                dialog.Children.Add(surface);

                return dialog;
            }

            private static VerticalStackLayout CreateHeader()
            {
                var title = Styled(new Label { MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation }, "ConfirmDialogTitle");
                // The title shows whatever PrinterConfigName holds on the inherited binding
                // context, truncated to one line.
                title.SetBinding(Label.TextProperty, new Binding("PrinterConfigName"));

                var headerGrid = Styled(new Grid(), "ModalHeader");
                headerGrid.Children.Add(title);

                var header = new VerticalStackLayout { Spacing = 0 };
                header.Children.Add(headerGrid);
                header.Children.Add(CreateDivider());
                Grid.SetRow(header, 0);
                return header;
            }

            private static ScrollView CreateBody()
            {
                var codePageRow = CreateSettingsRow("settings.printers.configs.codePage", "settings.printers.configs.codePageHint");
                codePageRow.Children.Add(CreateDropdown("CodePageOptions", "SelectedCodePageOption"));
                // The custom code page input shows only while IsCodePageCustom is true. The 0–255
                // placeholder is only hint text, and no range is enforced here.
                codePageRow.Children.Add(CreateNumericInput("CustomCodePage", "0–255", "IsCodePageCustom"));

                var textEncodingRow = CreateSettingsRow("settings.printers.configs.textEncoding", "settings.printers.configs.textEncodingHint");
                textEncodingRow.Children.Add(CreateDropdown("TextEncodingOptions", "SelectedTextEncodingOption"));
                textEncodingRow.Children.Add(CreateNumericInput("CustomTextEncoding", "852", "IsTextEncodingCustom"));

                var paperWidthRow = CreateSettingsRow("settings.printers.configs.paperWidthMm", "settings.printers.configs.paperWidthMmHint");
                // Passing null as the visibility path leaves the paper width input always visible.
                paperWidthRow.Children.Add(CreateNumericInput("PrinterPaperWidth", "58", null));

                var errorText = Styled(new Label(), "ModalErrorBannerText");
                errorText.SetBinding(Label.TextProperty, new Binding("PrinterConfigError"));

                var errorBanner = Styled(new Border(), "ModalErrorBanner");
                // The banner's visibility is bound to its own flag, not derived from the error
                // text, so the two must be kept consistent on the context.
                errorBanner.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPrinterConfigError"));
                errorBanner.Content = errorText;

                var rows = new VerticalStackLayout { Padding = new Thickness(24, 20), Spacing = 16 };
                rows.Children.Add(codePageRow);
                rows.Children.Add(textEncodingRow);
                rows.Children.Add(paperWidthRow);
                rows.Children.Add(errorBanner);

                var body = new ScrollView { Content = rows };
                Grid.SetRow(body, 1);
                return body;
            }

            private static VerticalStackLayout CreateFooter()
            {
                var cancelButton = Styled(new Button(), "UiBtnGhost");
                cancelButton.SetBinding(Button.TextProperty, Tr("common.cancel"));
                cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelPrinterConfigCommand"));

                var saveButton = Styled(new Button(), "UiBtnAction");
                saveButton.SetBinding(Button.TextProperty, Tr("common.save"));
                saveButton.SetBinding(Button.CommandProperty, new Binding("SavePrinterConfigCommand"));

                var buttons = Styled(new HorizontalStackLayout(), "ModalFooter");
                buttons.Children.Add(cancelButton);
                buttons.Children.Add(saveButton);

                var footer = new VerticalStackLayout { Spacing = 0 };
                footer.Children.Add(CreateDivider());
                footer.Children.Add(buttons);
                Grid.SetRow(footer, 2);
                return footer;
            }

            /// <summary>
            /// Returns the stack so callers can append their input controls below the title and
            /// hint.
            /// </summary>
            private static VerticalStackLayout CreateSettingsRow(string titleKey, string hintKey)
            {
                var title = Styled(new Label(), "SettingsRowTitle");
                title.SetBinding(Label.TextProperty, Tr(titleKey));

                var hint = Styled(new Label(), "SettingsRowHint");
                hint.SetBinding(Label.TextProperty, Tr(hintKey));

                var row = new VerticalStackLayout { Spacing = 6 };
                row.Children.Add(title);
                row.Children.Add(hint);
                return row;
            }

            private static SelectDropdownControl CreateDropdown(string itemsPath, string selectedPath)
            {
                var dropdown = new SelectDropdownControl();
                dropdown.SetBinding(SelectDropdownControl.ItemsSourceProperty, new Binding(itemsPath));
                // Each item in the bound options list is shown through its Label member.
                dropdown.SetValue(SelectDropdownControl.DisplayMemberPathProperty, "Label");
                dropdown.SetBinding(SelectDropdownControl.SelectedItemProperty, new Binding(selectedPath));
                return dropdown;
            }

            private static Border CreateNumericInput(string textPath, string placeholder, string visibilityPath)
            {
                var frame = Styled(new Border(), "PayInputFrame");
                if (visibilityPath != null)
                {
                    frame.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
                }

                var entry = new Entry { Keyboard = Keyboard.Numeric, Placeholder = placeholder };
                // TwoWay mode writes typed text back to the bound property, so the values in the
                // custom entries reach the context before the save command runs.
                entry.SetBinding(Entry.TextProperty, new Binding(textPath, BindingMode.TwoWay));
                // The return value is ignored because Styled returns the same instance it was
                // given.
                Styled(entry, "ModalInputEntry");

                frame.Content = entry;
                return frame;
            }

            private static BoxView CreateDivider()
            {
                var divider = new BoxView { HeightRequest = 1 };
                // The light and dark colors switch with the app theme. Either one is null when
                // FindColor finds no matching resource.
                divider.SetAppThemeColor(BoxView.ColorProperty, FindColor("LpBorderLight"), FindColor("LpBorderDark"));
                return divider;
            }

            private static T Styled<T>(T element, string styleKey) where T : VisualElement
            {
                // A dynamic resource reference also picks up later changes to the style stored
                // under this key, which a one-time lookup would miss.
                element.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                return element;
            }

            /// <summary>
            /// Runs the markup extension directly with a null service provider to turn it into a
            /// binding that code can attach, as the same extension would in XAML.
            /// </summary>
            private static BindingBase Tr(string key) =>
                ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);

            /// <summary>
            /// Yields null when there is no current application, the key is missing, or the stored
            /// value is not a Color.
            /// </summary>
            private static Color FindColor(string key) =>
                Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value)
                    ? value as Color
                    : null;
        }
    }
