/*
 * Builds the client picker parts of the order entry view in code: a row template for client search
 * results, a status block, and a set of action footers. Every piece binds by property or command
 * name to whatever binding context it receives, and its text comes from Tr keys. Which status
 * label and which footer appear depends only on the view model's flags.
 */
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
    {
        private static DataTemplate CreateClientResultTemplate()
        {
            // The factory runs once for each item the list shows, so these bindings resolve
            // against that item's ClientResultRow context.
            return new DataTemplate(() =>
            {
                var emailIndicator = new Label();
                emailIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(ClientResultRow.HasEmail));

                // Attaching the tap to the whole grid means tapping anywhere on the row runs that
                // row's SelectCommand.
                var selectGesture = new TapGestureRecognizer();
                selectGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ClientResultRow.SelectCommand));

                var row = new Grid();
                row.Children.Add(emailIndicator);
                row.GestureRecognizers.Add(selectGesture);
                return row;
            });
        }

        /// <summary>
        /// Each label follows its own flag, so both can show at once when both flags are true.
        /// </summary>
        private static View CreateClientPickerStatus()
        {
            var notFoundLabel = new Label();
            notFoundLabel.SetBinding(Label.TextProperty, Tr("orders.client.notFound"));
            notFoundLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(OrderEntryViewModel.ClientNotFound));

            var hintLabel = new Label();
            hintLabel.SetBinding(Label.TextProperty, Tr("orders.client.searchHint"));
            hintLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(OrderEntryViewModel.ShowClientHint));

            var status = new VerticalStackLayout();
            status.Children.Add(notFoundLabel);
            status.Children.Add(hintLabel);
            return status;
        }

        /// <summary>
        /// The four footers are added with no row or column set, so they share the grid's first
        /// cell and rely on their mode flags so that only the active mode's footer is seen.
        /// </summary>
        private static View CreateClientPickerFooters()
        {
            var footers = new Grid();

            // This dotted path reads CanSubmitAddress from a ClientPicker property on the binding
            // context.
            footers.Children.Add(CreateClientPickerFooter(
                nameof(OrderEntryViewModel.IsClientAddressMode),
                nameof(OrderEntryViewModel.CancelAddClientAddressCommand),
                nameof(OrderEntryViewModel.SaveClientAddressCommand),
                "ClientPicker.CanSubmitAddress"));

            footers.Children.Add(CreateClientPickerFooter(
                nameof(OrderEntryViewModel.IsClientCreateMode),
                nameof(OrderEntryViewModel.CancelNewClientCommand),
                nameof(OrderEntryViewModel.SaveNewClientCommand),
                "ClientPicker.CanSubmit"));

            footers.Children.Add(CreateClientPickerFooter(
                nameof(OrderEntryViewModel.IsClientAttachedMode),
                nameof(OrderEntryViewModel.CloseClientPickerCommand),
                nameof(OrderEntryViewModel.ConfirmClientCommand),
                nameof(OrderEntryViewModel.CanConfirmClient)));

            // Passing null adds no IsEnabled binding, so the save button in find mode follows only
            // its command.
            footers.Children.Add(CreateClientPickerFooter(
                nameof(OrderEntryViewModel.IsClientFindMode),
                nameof(OrderEntryViewModel.CloseClientPickerCommand),
                nameof(OrderEntryViewModel.ConfirmClientCommand),
                null));

            return footers;
        }

        private static View CreateClientPickerFooter(string visiblePath, string cancelCommandPath, string submitCommandPath, string canSubmitPath)
        {
            var cancelButton = new Button();
            cancelButton.SetBinding(Button.TextProperty, Tr("common.cancel"));
            cancelButton.SetBinding(Button.CommandProperty, cancelCommandPath);

            var submitButton = new Button();
            submitButton.SetBinding(Button.TextProperty, Tr("common.save"));
            submitButton.SetBinding(Button.CommandProperty, submitCommandPath);
            if (canSubmitPath != null)
            {
                submitButton.SetBinding(VisualElement.IsEnabledProperty, canSubmitPath);
            }

            var footer = new HorizontalStackLayout();
            // The visibility binding is set on the whole footer, so cancel and save appear and
            // disappear together.
            footer.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            footer.Children.Add(cancelButton);
            footer.Children.Add(submitButton);
            return footer;
        }
    }
}
