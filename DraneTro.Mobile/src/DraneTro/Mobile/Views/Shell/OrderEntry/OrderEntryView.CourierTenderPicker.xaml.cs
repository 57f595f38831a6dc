/*
 * Builds the courier tender picker dialog in code as a reusable template: a styled scrim holds a
 * dismiss button and, above it, a surface with a title, a hint, two pairs of cash and card
 * buttons, and a cancel button. Text comes from Translate keys, and commands and visibility bind
 * to properties on whatever binding context each created view inherits. Every style is resolved
 * through LookupStaticResource, so a missing key fails when the template is created rather than
 * being silently ignored.
 */
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Base;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Layouts;
namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
    {
        /// <summary>
        /// Returns the template unbuilt; the controls below exist only once something creates
        /// content from it.
        /// </summary>
        private DataTemplate CreateCourierTenderPickerTemplate()
        {
            // The factory delegate runs once per created view, so each use gets its own controls,
            // and style lookups happen at that moment rather than when this method is called.
            return new DataTemplate(() =>
            {
                Grid scrim = new Grid();
                scrim.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogScrim"));

                // Added to the scrim before the surface; in a Grid, later children draw over
                // earlier ones, so the surface sits on top of this button.
                Button dismissButton = new Button();
                dismissButton.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogDismiss"));
                scrim.Children.Add(dismissButton);

                Border surface = new Border();
                surface.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogSurface"));

                VerticalStackLayout content = new VerticalStackLayout();
                // Fixed gap between the stacked title, hint and buttons.
                content.Spacing = 14d;

                Label titleLabel = new Label();
                titleLabel.SetBinding(Label.TextProperty, Translate("orders.courierTender.title"));
                titleLabel.SetValue(VisualElement.StyleProperty, LookupStaticResource("CardTitle"));
                titleLabel.FontSize = 20d;
                titleLabel.HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Start;
                content.Children.Add(titleLabel);

                Label hintLabel = new Label();
                hintLabel.SetBinding(Label.TextProperty, Translate("orders.courierTender.hint"));
                hintLabel.SetValue(VisualElement.StyleProperty, LookupStaticResource("MutedText"));
                hintLabel.FontSize = 13d;
                content.Children.Add(hintLabel);

                // Cash has two buttons with the same text and command, differing only in style and
                // in which boolean controls visibility. The view model flags decide whether the
                // primary or the outline look shows.
                Button cashPrimaryButton = new Button();
                cashPrimaryButton.SetBinding(Button.TextProperty, Translate("orders.pay.cash"));
                cashPrimaryButton.SetBinding(Button.CommandProperty, new Binding("ChooseCourierCashCommand"));
                cashPrimaryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourierCashPreselected"));
                cashPrimaryButton.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogBtnPrimary"));
                content.Children.Add(cashPrimaryButton);

                Button cashOutlineButton = new Button();
                cashOutlineButton.SetBinding(Button.TextProperty, Translate("orders.pay.cash"));
                cashOutlineButton.SetBinding(Button.CommandProperty, new Binding("ChooseCourierCashCommand"));
                cashOutlineButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourierCashOutline"));
                cashOutlineButton.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogBtnOutline"));
                content.Children.Add(cashOutlineButton);

                // Card follows the same pattern as cash: the primary button is shown by
                // IsCourierCardPreselected and the outline button by IsCourierCardOutline.
                Button cardPrimaryButton = new Button();
                cardPrimaryButton.SetBinding(Button.TextProperty, Translate("orders.pay.card"));
                cardPrimaryButton.SetBinding(Button.CommandProperty, new Binding("ChooseCourierCardCommand"));
                cardPrimaryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourierCardPreselected"));
                cardPrimaryButton.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogBtnPrimary"));
                content.Children.Add(cardPrimaryButton);

                Button cardOutlineButton = new Button();
                cardOutlineButton.SetBinding(Button.TextProperty, Translate("orders.pay.card"));
                cardOutlineButton.SetBinding(Button.CommandProperty, new Binding("ChooseCourierCardCommand"));
                cardOutlineButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourierCardOutline"));
                cardOutlineButton.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogBtnOutline"));
                content.Children.Add(cardOutlineButton);

                // The cancel button has no visibility binding, so it shows whatever the flags
                // above are.
                Button cancelButton = new Button();
                cancelButton.SetBinding(Button.TextProperty, Translate("common.cancel"));
                cancelButton.SetBinding(Button.CommandProperty, new Binding("CloseCourierTenderPickerCommand"));
                cancelButton.SetValue(VisualElement.StyleProperty, LookupStaticResource("DialogBtnOutline"));
                content.Children.Add(cancelButton);

                // The surface is attached last, after its content is filled, so it layers above
                // the dismiss button.
                surface.Content = content;
                scrim.Children.Add(surface);
                return scrim;
            });
        }

        /// <summary>
        /// Resolves a key like a StaticResource would: the view's own resources first, then the
        /// application's. A key defined in both returns the view's entry.
        /// </summary>
        private object LookupStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out object value))
                return value;
            // Checks Application.Current for null so the fallback step is skipped when no
            // application is available.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Throwing here makes a misspelled or removed style key surface immediately instead of
            // leaving a control unstyled.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

    }
}
