/*
 * Builds one card row as a two-row grid. The top row holds a text stack with the card name and an
 * owner line made of spans. The bottom row holds a one-unit divider. A transparent button covers
 * both rows and sends the row's binding context to a SelectCardCommand found through the
 * BindingContext of __root. Theme colors come from FindResource, so any color key that is missing
 * throws while the row is being built.
 */
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : global::Microsoft.Maui.Controls.ContentView {
      private sealed partial class fz {
          internal object mip() {
              // Each call creates a new scope and attaches it to the grid, so every row this
              // method builds gets its own scope.
              global::Microsoft.Maui.Controls.Internals.INameScope nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();

              global::Microsoft.Maui.Controls.Grid grid = new global::Microsoft.Maui.Controls.Grid {
                  RowDefinitions = new global::Microsoft.Maui.Controls.RowDefinitionCollection
                  {
                      // The star row takes the rest of the height for the text, and the auto row
                      // is only as tall as the divider.
                      new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Star },
                      new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto }
                  },
              };
              global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(grid, nameScope);

              // Input transparency stops the text stack from taking touches, which leaves them for
              // the button that covers the whole row.
              global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout = new global::Microsoft.Maui.Controls.VerticalStackLayout {
                  Padding = new global::Microsoft.Maui.Thickness(12D, 8D),
                  Spacing = 2D,
                  InputTransparent = true,
              };

              global::Microsoft.Maui.Controls.Label label = new global::Microsoft.Maui.Controls.Label();
              // The label shows the Name property of the row's binding context.
              label.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, PaymentSheetView.bjs(new global::Microsoft.Maui.Controls.Xaml.BindingExtension
              {
                  Path = "Name"
              }));
              label.FontSize = 14D;
              label.FontFamily = "InterSemiBold";
              // The first value applies in the light theme and the second in the dark theme, and
              // both keys are looked up right away, whichever theme is active.
              label.SetAppTheme<object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, FindResource("LpTextLight"), FindResource("LpTextDark"));
              verticalStackLayout.Children.Add(label as global::Microsoft.Maui.IView);

              global::Microsoft.Maui.Controls.Label ownerLabel = new global::Microsoft.Maui.Controls.Label();
              ownerLabel.FontSize = 12D;
              ownerLabel.SetAppTheme<object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, FindResource("LpMutedLight"), FindResource("LpMutedDark"));

              // Each span binds to one owner field of the row's binding context, and the spans are
              // joined in a fixed order below.
              global::Microsoft.Maui.Controls.Span firstNameSpan = new global::Microsoft.Maui.Controls.Span();
              firstNameSpan.SetBinding(global::Microsoft.Maui.Controls.Span.TextProperty, PaymentSheetView.bjt(new global::Microsoft.Maui.Controls.Xaml.BindingExtension
              {
                  Path = "OwnerFirstName"
              }));
              global::Microsoft.Maui.Controls.Span lastNameSpan = new global::Microsoft.Maui.Controls.Span();
              lastNameSpan.SetBinding(global::Microsoft.Maui.Controls.Span.TextProperty, PaymentSheetView.bju(new global::Microsoft.Maui.Controls.Xaml.BindingExtension
              {
                  Path = "OwnerLastName"
              }));
              global::Microsoft.Maui.Controls.Span phoneSpan = new global::Microsoft.Maui.Controls.Span();
              phoneSpan.SetBinding(global::Microsoft.Maui.Controls.Span.TextProperty, PaymentSheetView.bjv(new global::Microsoft.Maui.Controls.Xaml.BindingExtension
              {
                  Path = "OwnerPhone"
              }));

              // With the literal separators, the text reads as OwnerFirstName, a space,
              // OwnerLastName, a spaced middle dot, and then OwnerPhone.
              global::Microsoft.Maui.Controls.FormattedString formattedString = new global::Microsoft.Maui.Controls.FormattedString();
              formattedString.Spans.Add(firstNameSpan);
              formattedString.Spans.Add(new global::Microsoft.Maui.Controls.Span {
                  Text = " "
              });
              formattedString.Spans.Add(lastNameSpan);
              formattedString.Spans.Add(new global::Microsoft.Maui.Controls.Span {
                  Text = "  ·  "
              });
              formattedString.Spans.Add(phoneSpan);
              ownerLabel.FormattedText = formattedString;
              verticalStackLayout.Children.Add(ownerLabel as global::Microsoft.Maui.IView);
              grid.Children.Add(verticalStackLayout as global::Microsoft.Maui.IView);

              // The fixed height of one unit makes the auto row collapse to a thin divider line.
              global::Microsoft.Maui.Controls.BoxView boxView = new global::Microsoft.Maui.Controls.BoxView {
                  HeightRequest = 1D,
                  HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill,
              };
              global::Microsoft.Maui.Controls.Grid.SetRow(boxView, 1);
              boxView.SetAppTheme<object>(global::Microsoft.Maui.Controls.BoxView.ColorProperty, FindResource("LpBorderLight"), FindResource("LpBorderDark"));
              grid.Children.Add(boxView as global::Microsoft.Maui.IView);

              // A transparent, borderless button acts as an invisible tap target over the row.
              global::Microsoft.Maui.Controls.Button button = new global::Microsoft.Maui.Controls.Button {
                  BackgroundColor = global::Microsoft.Maui.Graphics.Colors.Transparent,
                  BorderWidth = 0D,
              };
              // Spanning both rows lets taps on the text or the divider reach the command.
              global::Microsoft.Maui.Controls.Grid.SetRowSpan(button, 2);
              // The row's own binding context is the card item, so the command path goes through
              // the BindingContext of __root instead.
              button.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, new global::Microsoft.Maui.Controls.Binding(
              "BindingContext.SelectCardCommand",
              global::Microsoft.Maui.Controls.BindingMode.Default,
              source: __root));
              button.SetBinding(global::Microsoft.Maui.Controls.Button.CommandParameterProperty, PaymentSheetView.bjw(new global::Microsoft.Maui.Controls.Xaml.BindingExtension
              {
                  // The dot path passes the whole row item as the command parameter.
                  Path = "."
              }));
              grid.Children.Add(button as global::Microsoft.Maui.IView);

              return grid;
          }

          /// <summary>
          /// Looks in min's resources first, then in the application resources if an application
          /// exists.
          /// </summary>
          private object FindResource(string key) {
              if (min.Resources.TryGetValue(key, out object value))
                  return value;
              if (global::Microsoft.Maui.Controls.Application.Current != null && global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out value))
                  return value;
              // A missing key in both dictionaries fails the whole row build instead of falling
              // back to a default.
              throw new global::Microsoft.Maui.Controls.Xaml.XamlParseException($"StaticResource not found for key {key}");
          }
      }
}
