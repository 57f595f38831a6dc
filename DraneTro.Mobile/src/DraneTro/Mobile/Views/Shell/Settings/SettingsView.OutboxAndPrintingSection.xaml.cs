/*
 * Builds the outbox and printing part of the settings page in code, binds each control to
 * SettingsViewModel, and passes page lifecycle events on to that view model. Each lifecycle
 * override runs the base behaviour first and then the view model's. Most bindings have no explicit
 * source, so they resolve against the inherited BindingContext. The outbox controls show queued
 * orders, the drain action, its progress and any error. The printer controls appear only on the
 * printers page.
 */
#nullable enable
using System;
using System.Text.Encodings.Web;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Storage;
using DraneTro.Contracts.Contracts.Controllers;
using DraneTro.Core.Application.Resources;
using DraneTro.Lib.Contracts.Contracts.Application;
using DraneTro.Lib.Contracts.Mvvm;
using DraneTro.Lib.Contracts.ValueObjects;
using DraneTro.Mobile.Diagnostics;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;
using DraneTro.PrintAgent.Core;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
	protected override void OnAppearing()
	{
		base.OnAppearing();
		ViewModel.OnAppearing();
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		ViewModel.OnDisappearing();
	}

	protected override async Task OnOpenedAsync(CancellationToken ct)
	{
		// The cancellation token is passed through unchanged, so cancelling the page's open also
		// cancels the view model's work.
		await ViewModel.OnOpenedAsync(ct);
	}

	private View CreateOutboxAndPrintingSection()
	{
		var outboxOrders = new CollectionView
		{
			ItemTemplate = new DataTemplate(() =>
			{
				var discardButton = new Button();
				// An explicit source is needed here because inside the item template the
				// BindingContext is the outbox order. Without it, the command would be looked up
				// on the order object.
				discardButton.SetBinding(Button.CommandProperty, new Binding(nameof(SettingsViewModel.DiscardOutboxOrderCommand), source: ViewModel));
				// Binding to "." passes the order itself as the command parameter, so the command
				// knows which order to discard.
				discardButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
				return discardButton;
			})
		};
		outboxOrders.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(SettingsViewModel.OutboxOrders)));

		var drainButton = new Button();
		drainButton.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.HasPendingOrders)));
		// The converter inverts IsDrainingOutbox, so the button is disabled while a drain is
		// running.
		drainButton.SetBinding(IsEnabledProperty, new Binding(nameof(SettingsViewModel.IsDrainingOutbox), converter: new InvertedBoolConverter()));
		drainButton.SetBinding(Button.CommandProperty, new Binding(nameof(SettingsViewModel.DrainOutboxCommand)));

		var outboxErrorLabel = new Label();
		outboxErrorLabel.SetBinding(Label.TextProperty, new Binding(nameof(SettingsViewModel.OutboxError)));
		// The label is hidden when OutboxError is null or empty.
		outboxErrorLabel.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.OutboxError), converter: new IsStringNotNullOrEmptyConverter()));

		var drainingIndicator = new ActivityIndicator();
		drainingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(SettingsViewModel.IsDrainingOutbox)));
		drainingIndicator.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsDrainingOutbox)));

		var printersHeader = new Label();
		printersHeader.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsPrintersPage)));

		var autonomousPrintSwitch = new Switch();
		autonomousPrintSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(SettingsViewModel.IsAutonomousPrintEnabled)));

		var noPrinterWarning = new Label();
		noPrinterWarning.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsNoPrinterWarningVisible)));

		var kitchenPrintSwitch = new Switch();
		kitchenPrintSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(SettingsViewModel.IsKitchenPrintEnabled)));

		var preCheckPrintSwitch = new Switch();
		preCheckPrintSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(SettingsViewModel.IsPreCheckPrintEnabled)));

		var fiscalPrintSwitch = new Switch();
		fiscalPrintSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(SettingsViewModel.IsFiscalPrintEnabled)));

		var fiscalOptions = new VerticalStackLayout();
		// This is bound to the same property as the fiscal switch, so these options appear only
		// while fiscal printing is on.
		fiscalOptions.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsFiscalPrintEnabled)));

		var printOptions = new VerticalStackLayout
		{
			kitchenPrintSwitch,
			preCheckPrintSwitch,
			fiscalPrintSwitch,
			fiscalOptions
		};
		// Only this stack follows IsPrintingConfigurable. The autonomous switch and the no-printer
		// warning sit outside it.
		printOptions.SetBinding(IsEnabledProperty, new Binding(nameof(SettingsViewModel.IsPrintingConfigurable)));

		var printersSection = new VerticalStackLayout
		{
			autonomousPrintSwitch,
			noPrinterWarning,
			printOptions
		};
		// This section and its header are both bound to IsPrintersPage, so they show and hide
		// together.
		printersSection.SetBinding(IsVisibleProperty, new Binding(nameof(SettingsViewModel.IsPrintersPage)));

		// The order of the children sets their top-to-bottom order on screen.
		return new VerticalStackLayout
		{
			outboxOrders,
			drainButton,
			outboxErrorLabel,
			drainingIndicator,
			printersHeader,
			printersSection
		};
	}
}
