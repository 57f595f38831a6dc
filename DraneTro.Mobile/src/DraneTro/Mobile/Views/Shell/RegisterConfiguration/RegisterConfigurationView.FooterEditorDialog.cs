/*
 * Builds, in code, the modal dialog for editing a list of footer text blocks. A full-screen scrim
 * holds a surface whose grid stacks a fixed header, a scrolling body and a fixed footer. Controls
 * outside the rows bind through "Config." paths on the inherited binding context, while each block
 * row created by the item template binds directly to its own list item. Every style, brush and
 * color comes from application resources looked up by key, and visible text comes from
 * localization bindings.
 */
namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration {
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Layouts;
    using DraneTro.Mobile.Controls.IconActionButton;
    using DraneTro.Mobile.Controls.TintedImage;
    using DraneTro.Mobile.Localization;
    using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
    
    
    public partial class RegisterConfigurationView : DraneTro.Mobile.Views.Base.BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView, DraneTro.Mobile.Views.Base.IBaseShellView, global::System.IDisposable {
        
        private sealed partial class ed {

            // Footer blocks editor dialog: header, editable block rows and footer actions.
            internal object hgq() {
                Grid scrim = new Grid();
                // When there is no current application or the key is absent, Resource returns
                // null, so this and every other styled element falls back to default looks.
                scrim.SetValue(VisualElement.StyleProperty, Resource("DialogScrim"));

                Button dismiss = new Button();
                dismiss.SetValue(VisualElement.StyleProperty, Resource("DialogDismiss"));
                scrim.Children.Add(dismiss);

                // The surface is added to the scrim after the dismiss button, so it draws above
                // that button and only the uncovered scrim area is left to it.
                Border surface = new Border();
                surface.SetValue(VisualElement.StyleProperty, Resource("OfferDialogSurface"));

                DraneTro.Mobile.Controls.FitContentGrid content = new DraneTro.Mobile.Controls.FitContentGrid();
                // Only the middle row takes the remaining height, so the header and footer keep
                // their natural size and the scrolling body shrinks or grows between them.
                content.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto));
                content.RowSpacing = 0d;

                content.Children.Add(CreateHeader());
                content.Children.Add(CreateBody());
                content.Children.Add(CreateFooter());

                surface.Content = content;
                scrim.Children.Add(surface);
                return scrim;
            }

            /// <summary>
            /// Builds the title bar for grid row 0 with a divider under it; the 24 left padding
            /// lines the title up with the body's 24 horizontal padding.
            /// </summary>
            private static View CreateHeader() {
                VerticalStackLayout header = new VerticalStackLayout { Spacing = 0d };
                Grid.SetRow(header, 0);

                Grid bar = new Grid();
                bar.SetValue(VisualElement.StyleProperty, Resource("ModalHeader"));
                bar.Padding = new Thickness(24d, 14d, 14d, 12d);
                bar.ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto));
                bar.ColumnSpacing = 8d;

                Label title = new Label();
                title.SetBinding(Label.TextProperty, Tr("settings.printers.footerBlocks.dialogTitle"));
                title.SetValue(VisualElement.StyleProperty, Resource("ConfirmDialogTitle"));
                title.VerticalOptions = LayoutOptions.Center;
                bar.Children.Add(title);

                TintedImage closeIcon = new TintedImage();
                Grid.SetColumn(closeIcon, 1);
                closeIcon.SetValue(VisualElement.StyleProperty, Resource("ModalCloseIcon"));
                bar.Children.Add(closeIcon);

                // Shares column 1 with the close icon and is added after it, so this button lies
                // on top of the icon and takes its taps; it runs the same close command as the
                // footer's cancel button.
                Button close = new Button();
                Grid.SetColumn(close, 1);
                close.SetValue(VisualElement.StyleProperty, Resource("ModalCloseHit"));
                close.SetBinding(Button.CommandProperty, new Binding("Config.CloseFooterEditorCommand"));
                bar.Children.Add(close);

                header.Children.Add(bar);
                header.Children.Add(CreateDivider());
                return header;
            }

            /// <summary>
            /// Builds row 1: an empty-state hint, the bound list of block rows and an add button,
            /// all inside a scroll view so long lists stay reachable between the fixed header and
            /// footer.
            /// </summary>
            private static View CreateBody() {
                ScrollView scroll = new ScrollView();
                Grid.SetRow(scroll, 1);

                VerticalStackLayout body = new VerticalStackLayout { Padding = new Thickness(24d, 16d), Spacing = 16d };

                Label empty = new Label();
                empty.SetBinding(Label.TextProperty, Tr("settings.printers.footerBlocks.empty"));
                empty.SetValue(VisualElement.StyleProperty, Resource("SettingsRowHint"));
                // The hint shows only while the view model reports no rows, so on an empty list
                // the user sees the hint and the add button.
                empty.SetBinding(VisualElement.IsVisibleProperty, new Binding("Config.HasNoFooterEditRows"));
                body.Children.Add(empty);

                VerticalStackLayout rows = new VerticalStackLayout { Spacing = 16d };
                rows.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Config.FooterEditRows"));
                // BindableLayout calls CreateBlockRow once per item in the bound collection and
                // makes that item the binding context of the new row, which is why the row
                // bindings use bare paths such as "Text".
                BindableLayout.SetItemTemplate(rows, new DataTemplate(CreateBlockRow));
                body.Children.Add(rows);

                Button add = new Button();
                add.SetBinding(Button.TextProperty, Tr("settings.printers.footerBlocks.addBlock"));
                add.SetValue(VisualElement.StyleProperty, Resource("UiBtnGhost"));
                add.HorizontalOptions = LayoutOptions.Start;
                add.SetBinding(Button.CommandProperty, new Binding("Config.AddFooterBlockCommand"));
                body.Children.Add(add);

                scroll.Content = body;
                return scroll;
            }

            /// <summary>
            /// Builds row 2 with a divider above the cancel and save buttons.
            /// </summary>
            private static View CreateFooter() {
                VerticalStackLayout footer = new VerticalStackLayout { Spacing = 0d };
                Grid.SetRow(footer, 2);

                footer.Children.Add(CreateDivider());

                HorizontalStackLayout buttons = new HorizontalStackLayout();
                buttons.SetValue(VisualElement.StyleProperty, Resource("ModalFooter"));

                Button cancel = new Button();
                cancel.SetBinding(Button.TextProperty, Tr("settings.printers.footerBlocks.cancel"));
                cancel.SetValue(VisualElement.StyleProperty, Resource("UiBtnGhost"));
                cancel.SetBinding(Button.CommandProperty, new Binding("Config.CloseFooterEditorCommand"));
                buttons.Children.Add(cancel);

                Button save = new Button();
                save.SetBinding(Button.TextProperty, Tr("settings.printers.footerBlocks.save"));
                save.SetValue(VisualElement.StyleProperty, Resource("UiBtnAction"));
                save.SetBinding(Button.CommandProperty, new Binding("Config.SaveFooterBlocksCommand"));
                buttons.Children.Add(save);

                footer.Children.Add(buttons);
                return footer;
            }

            /// <summary>
            /// Returns a new 1-unit line each call, since a view can have only one parent and the
            /// header and footer each need their own; its color follows the light or dark app
            /// theme.
            /// </summary>
            private static BoxView CreateDivider() {
                BoxView divider = new BoxView { HeightRequest = 1d };
                divider.SetAppTheme(BoxView.ColorProperty, Resource("LpBorderLight"), Resource("LpBorderDark"));
                return divider;
            }

            /// <summary>
            /// Builds one editable block: a fixed-height text editor, then a wrapping strip of
            /// alignment, size and move/remove controls bound to commands and flags on the row's
            /// item.
            /// </summary>
            private static object CreateBlockRow() {
                VerticalStackLayout row = new VerticalStackLayout { Spacing = 8d };

                Border frame = new Border();
                frame.SetValue(VisualElement.StyleProperty, Resource("PayInputFrame"));
                frame.HeightRequest = 64d;
                frame.Padding = new Thickness(8d, 4d);

                Editor editor = new Editor();
                // TwoWay mode writes each edit back to the item's Text property.
                editor.SetBinding(Editor.TextProperty, new Binding("Text", BindingMode.TwoWay));
                editor.SetBinding(Editor.PlaceholderProperty, Tr("settings.printers.footerBlocks.blockText.placeholder"));
                editor.FontSize = 14d;
                editor.BackgroundColor = Colors.Transparent;
                // With auto-size off the editor keeps to the frame's 64-unit height instead of
                // growing with its text.
                editor.AutoSize = EditorAutoSizeOption.Disabled;
                editor.SetAppTheme(Editor.TextColorProperty, Resource("LpTextLight"), Resource("LpTextDark"));
                editor.SetAppTheme(Editor.PlaceholderColorProperty, Resource("LpMutedLight"), Resource("LpMutedDark"));
                frame.Content = editor;
                row.Children.Add(frame);

                // Wrapping lets the three control groups drop onto further lines on narrow
                // screens; the bottom margins on each group keep those lines apart.
                FlexLayout options = new FlexLayout {
                    Wrap = FlexWrap.Wrap,
                    AlignItems = FlexAlignItems.Start,
                    JustifyContent = FlexJustify.SpaceAround
                };

                HorizontalStackLayout alignment = new HorizontalStackLayout { Spacing = 2d };
                alignment.Children.Add(CreateAlignCell("text_align_left_icon.png", "AlignLeftCommand", "IsLeft"));
                alignment.Children.Add(CreateAlignCell("text_align_center_icon.png", "AlignCenterCommand", "IsCenter"));
                alignment.Children.Add(CreateAlignCell("text_align_right_icon.png", "AlignRightCommand", "IsRight"));
                options.Children.Add(CreateSegmentBar(alignment));

                HorizontalStackLayout sizes = new HorizontalStackLayout { Spacing = 2d };
                sizes.Children.Add(CreateSizeButton("S", "SizeSmallCommand", "IsSmall"));
                sizes.Children.Add(CreateSizeButton("M", "SizeNormalCommand", "IsNormal"));
                sizes.Children.Add(CreateSizeButton("L", "SizeLargeCommand", "IsLarge"));
                options.Children.Add(CreateSegmentBar(sizes));

                HorizontalStackLayout actions = new HorizontalStackLayout { Spacing = 6d, Margin = new Thickness(0d, 0d, 0d, 6d) };
                actions.Children.Add(CreateActionButton("chevron_up_icon.png", IconActionKind.Outline, "MoveUpCommand"));
                actions.Children.Add(CreateActionButton("chevron_down_icon.png", IconActionKind.Outline, "MoveDownCommand"));
                actions.Children.Add(CreateActionButton("trash_icon.png", IconActionKind.Danger, "RemoveCommand"));
                options.Children.Add(actions);

                row.Children.Add(options);
                return row;
            }

            /// <summary>
            /// Wraps a group of segment buttons in a styled bar; the 8-unit right margin spaces it
            /// from the next group on the same line.
            /// </summary>
            private static Border CreateSegmentBar(View segments) {
                Border bar = new Border();
                bar.SetValue(VisualElement.StyleProperty, Resource("SegmentBar"));
                bar.Padding = new Thickness(2d);
                bar.Margin = new Thickness(0d, 0d, 8d, 6d);
                bar.Content = segments;
                return bar;
            }

            /// <summary>
            /// Makes a 36 by 32 alignment cell, the same size as a size button, with an icon under
            /// an invisible-to-input button.
            /// </summary>
            private static View CreateAlignCell(string icon, string commandPath, string statePath) {
                Grid cell = new Grid { WidthRequest = 36d, HeightRequest = 32d };

                Button button = CreateSegmentButton(commandPath, statePath);

                TintedImage image = new TintedImage();
                image.SetValue(Image.SourceProperty, ImageSource.FromFile(icon));
                image.WidthRequest = 16d;
                image.HeightRequest = 16d;
                image.InputTransparent = true;
                // The icon takes its tint from the button's text color, so when the selection
                // trigger turns the text white the icon turns white with it; for example, while
                // "IsCenter" is true the center icon shows white on the accent brush.
                image.SetBinding(TintedImage.TintColorProperty, new Binding("TextColor", source: button));

                // The image goes in first and the button second, so the button lies on top; with
                // the image also input-transparent, taps in the cell reach the button.
                cell.Children.Add(image);
                cell.Children.Add(button);
                return cell;
            }

            /// <summary>
            /// Gives the button a fixed 36-unit width so the S, M and L labels form equal segments.
            /// </summary>
            private static Button CreateSizeButton(string text, string commandPath, string statePath) {
                Button button = CreateSegmentButton(commandPath, statePath);
                button.Text = text;
                button.WidthRequest = 36d;
                return button;
            }

            /// <summary>
            /// Shared by alignment and size buttons: binds the tap to the item's command and
            /// highlights the button from a state flag on the same item.
            /// </summary>
            private static Button CreateSegmentButton(string commandPath, string statePath) {
                Button button = new Button();
                button.SetValue(VisualElement.StyleProperty, Resource("SegmentButton"));
                button.HeightRequest = 32d;
                button.Padding = new Thickness(0d);
                button.SetBinding(Button.CommandProperty, new Binding(commandPath));

                // The trigger compares the bound flag with "True"; while it matches, the two
                // setters apply the accent background and white text, and they are undone when the
                // flag changes, so only the segment whose flag holds looks selected.
                DataTrigger selected = new DataTrigger(typeof(Button)) { Binding = new Binding(statePath), Value = "True" };
                selected.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = Resource("LpAccentBrush") });
                selected.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Colors.White });
                button.Triggers.Add(selected);
                return button;
            }

            /// <summary>
            /// Makes a move-up, move-down or remove button for the row; the kind value chooses the
            /// outline or danger look.
            /// </summary>
            private static IconActionButton CreateActionButton(string icon, IconActionKind kind, string commandPath) {
                IconActionButton button = new IconActionButton();
                button.SetValue(IconActionButton.IconProperty, ImageSource.FromFile(icon));
                button.SetValue(IconActionButton.KindProperty, kind);
                button.SetBinding(IconActionButton.CommandProperty, new Binding(commandPath));
                return button;
            }

            /// <summary>
            /// Looks a key up in the application-level resources only.
            /// </summary>
            private static object Resource(string key) {
                Application application = Application.Current;
                if (application != null && application.Resources.TryGetValue(key, out object value)) {
                    return value;
                }
                return null;
            }

            /// <summary>
            /// Creates the localization markup extension for the key and asks it for its binding
            /// directly, passing no service provider, so code-built controls get the same text
            /// binding markup would give.
            /// </summary>
            private static BindingBase Tr(string key) {
                TrExtension extension = new TrExtension { Key = key };
                return ((Microsoft.Maui.Controls.Xaml.IMarkupExtension<BindingBase>)extension).ProvideValue(null);
            }
        }
    }
}
