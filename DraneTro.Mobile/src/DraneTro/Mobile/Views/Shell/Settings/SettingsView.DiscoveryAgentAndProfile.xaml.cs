/*
 * Builds parts of the settings page in code: a templated list of discovered printers, the venue
 * print agent switch, and the profile header with a first-name entry. Each control binds by
 * property name against the binding context it inherits, so the page's SettingsViewModel drives
 * both values and visibility. Sections show or hide through IsPrintersPage and IsProfilePage, and
 * the agent controls also through IsVenueAgentSupported. Only the printer rows bind to a different
 * context, each DiscoveredPrinterRow item, and they reach back to the view model for their
 * command.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core.ViewModels;
using DraneTro.Mobile.Services;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Networking;
namespace DraneTro.Mobile.Views.Shell.Settings
{
	/// <summary>
	/// Settings page. Its Printers mode lists discovered printers and the venue
	/// print agent switch; its Profile mode shows and edits the user's profile.
	/// </summary>
	public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
	{
		/// <summary>
		/// Returns a BindableLayout that creates one row per item of DiscoveredPrinters; the
		/// template below runs once per item, with that item as the row's binding context.
		/// </summary>
		VerticalStackLayout BuildDiscoveredPrintersList()
		{
			var list = new VerticalStackLayout();
			BindableLayout.SetItemTemplate(list, new DataTemplate(() =>
				{
					var name = new Label();
					name.SetBinding(Label.TextProperty, nameof(DiscoveredPrinterRow.Name));

					var kind = new Label();
					kind.SetBinding(Label.TextProperty, nameof(DiscoveredPrinterRow.KindLabel));

					var detail = new Label();
					detail.SetBinding(Label.TextProperty, nameof(DiscoveredPrinterRow.Detail));

					var add = new Button();
					add.SetBinding(Button.TextProperty, Tr("mobile.settings.printing.add"));
					// The Add button is shown only while the row's IsAlreadyAdded is false, so a
					// printer that is already added shows no button.
					add.SetBinding(VisualElement.IsVisibleProperty,
						new Binding(nameof(DiscoveredPrinterRow.IsAlreadyAdded), converter: new InvertedBoolConverter()));
					// The row's context is the printer item, not the view model, so the command is
					// found on the nearest ancestor whose binding context is a SettingsViewModel;
					// the "." parameter then passes the whole row item to that command.
					add.SetBinding(Button.CommandProperty,
						new Binding(nameof(SettingsViewModel.AddDiscoveredPrinterCommand),
							source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(SettingsViewModel))));
					add.SetBinding(Button.CommandParameterProperty, new Binding("."));

					var text = new VerticalStackLayout { Children = { name, kind, detail } };
					// The text takes the remaining width in the star column, and the button keeps
					// its natural size in the auto column.
					var row = new Grid
					{
						ColumnDefinitions =
						{
							new ColumnDefinition(GridLength.Star),
							new ColumnDefinition(GridLength.Auto)
						}
					};
					row.Add(text, 0, 0);
					row.Add(add, 1, 0);
					return row;
				}));
			list.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SettingsViewModel.DiscoveredPrinters));
			return list;
		}

		View BuildVenueAgentSection()
		{
			var toggle = new Switch();
			// The switch is disabled while IsEnrollingVenueAgent is true, so it cannot be flipped
			// again during an enrollment.
			toggle.SetBinding(VisualElement.IsEnabledProperty,
				new Binding(nameof(SettingsViewModel.IsEnrollingVenueAgent), converter: new InvertedBoolConverter()));
			// Switch.IsToggled binds two-way by default, so flipping the switch writes
			// IsVenueAgentEnabled back to the view model.
			toggle.SetBinding(Switch.IsToggledProperty, nameof(SettingsViewModel.IsVenueAgentEnabled));

			var error = new Label();
			error.SetBinding(Label.TextProperty, nameof(SettingsViewModel.VenueAgentError));
			// The error label appears only when VenueAgentError is neither null nor empty.
			error.SetBinding(VisualElement.IsVisibleProperty,
				new Binding(nameof(SettingsViewModel.VenueAgentError), converter: new IsStringNotNullOrEmptyConverter()));

			// The card's title and description, then the switch's own title and hint above it.
			var agent = new VerticalStackLayout
			{
				Children =
				{
					CreateRowText("mobile.settings.venueAgent", "mobile.settings.venueAgent.desc"),
					CreateRowText("mobile.settings.venueAgent.enabled.title", "mobile.settings.venueAgent.enabled.hint"),
					toggle, error
				}
			};
			agent.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsVenueAgentSupported));

			// The outer binding hides everything outside Printers mode, and the inner one on the
			// agent block also hides the controls where the agent is unsupported.
			var section = new VerticalStackLayout { Children = { agent } };
			section.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsPrintersPage));
			return section;
		}

		View BuildProfileSection()
		{
			var header = new HorizontalStackLayout();
			var tap = new TapGestureRecognizer();
			// Tapping anywhere on the header runs ToggleProfileDetailsCommand.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SettingsViewModel.ToggleProfileDetailsCommand));
			header.GestureRecognizers.Add(tap);

			var initials = new Label();
			initials.SetBinding(Label.TextProperty, "Profile.Initials");
			header.Children.Add(initials);

			// Dotted paths resolve through the view model's Profile property; Entry text binds
			// two-way by default, so typing updates Profile.FirstName.
			var firstName = new Entry();
			firstName.SetBinding(Entry.TextProperty, "Profile.FirstName");

			var section = new VerticalStackLayout { Children = { header, firstName } };
			section.SetBinding(VisualElement.IsVisibleProperty, nameof(SettingsViewModel.IsProfilePage));
			return section;
		}
	}
}
