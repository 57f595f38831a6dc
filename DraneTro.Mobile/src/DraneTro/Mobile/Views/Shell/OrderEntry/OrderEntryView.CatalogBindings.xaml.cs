/*
 * Builds typed bindings for the order-entry view: each static method takes a XAML binding
 * extension and returns a MAUI TypedBinding that reads one property from either
 * OrderEntryViewModel or a CatalogSectionCard. Every getter wraps the value in a tuple whose
 * second item is true, which tells the binding the read succeeded. Every handler array holds one
 * entry pairing the source object itself with the property name, so the binding refreshes when
 * that source raises PropertyChanged for that name. A null setter makes the binding read-only from
 * the source side, and only some methods copy the extension's converter settings onto the result.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices.WindowsRuntime;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Services;
using WUX = Microsoft.UI.Xaml;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : DraneTro.Mobile.Views.Base.BaseShellView<DraneTro.Mobile.ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, global::DraneTro.Mobile.Views.Shell.OrderEntry.IOrderEntryView  
{
	/// <summary>
	/// Reads SearchItems as an ObservableCollection of CatalogItemRow; replacing the collection
	/// reference raises a "SearchItems" change and the getter runs again, while item changes inside
	/// the collection travel through the collection itself. The setter is null, so the target
	/// cannot push a collection back.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bde(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.CatalogItemRow>>(static source => new System.ValueTuple<System.Collections.ObjectModel.ObservableCollection<DraneTro.Core.ViewModels.OrderEntry.CatalogItemRow>, bool>(source.SearchItems, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>(static source => source, "SearchItems")
			});

	/// <summary>
	/// One-way bool from IsMenuPanelVisible; the extension argument is not read, so no converter is
	/// attached.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdf(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(static source => new System.ValueTuple<bool, bool>(source.IsMenuPanelVisible, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>(static source => source, "IsMenuPanelVisible")
			});

	/// <summary>
	/// Same shape as the menu-panel binding but keyed on "IsRibbonVisible"; a change notification
	/// under any other name leaves the target untouched.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdg(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(static source => new System.ValueTuple<bool, bool>(source.IsRibbonVisible, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>(static source => source, "IsRibbonVisible")
			});

	/// <summary>
	/// Two-way capable: when the target changes to true, the setter writes source.IsSplitLayout =
	/// true, and a later "IsSplitLayout" notification makes the getter read the value back.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdh(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(static source => new System.ValueTuple<bool, bool>( source.IsSplitLayout, true),
			static (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source, bool value) => source.IsSplitLayout = value,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>(static source => source, "IsSplitLayout")
			});

	/// <summary>
	/// Exposes the Sections collection of CatalogSectionCard to the view; the cards it yields are
	/// the sources that the methods below bind against.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdi(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard>>(static source => new System.ValueTuple<System.Collections.ObjectModel.ObservableCollection<DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard>, bool>(source.Sections, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>(static source => source, "Sections")
			});

	/// <summary>
	/// Binds a card's CardWidth as a double in both directions, so the setter assigns whatever
	/// width the target reports, for example 240.0 lands in source.CardWidth unchanged.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdj(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, double>(static source => new System.ValueTuple<double, bool>( source.CardWidth, true),
			static (global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard source, double value) => source.CardWidth = value,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "CardWidth")
			});

	/// <summary>
	/// Identical getter, setter and handler to the previous CardWidth binding, giving a second
	/// target its own binding object on the same property.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdk(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, double>(static source => new System.ValueTuple<double, bool>( source.CardWidth, true),
			static (global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard source, double value) => source.CardWidth = value,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "CardWidth")
			});

	/// <summary>
	/// One-way bool from HasColor with no converter; it only refreshes on a "HasColor"
	/// notification, not on "Color".
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdl(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>(source.HasColor, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "HasColor")
			});

	/// <summary>
	/// Reads Color as a string and attaches both the Converter and the ConverterParameter taken
	/// from the extension, so the string passes through that converter with that parameter before
	/// reaching the target.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdm(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, string>(static source => new System.ValueTuple<string, bool>(source.Color, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "Color")
			}) {Converter = extension.Converter, ConverterParameter = extension.ConverterParameter};

	/// <summary>
	/// Two-way binding on IsActive; the setter assigns the target's bool straight into the card
	/// without conversion.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdn(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>( source.IsActive, true),
			static (global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard source, bool value) => source.IsActive = value,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "IsActive")
			});

	/// <summary>
	/// Another read-only HasColor binding with the same getter and handler as the earlier one.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdo(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>(source.HasColor, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "HasColor")
			});

	/// <summary>
	/// Same two-way IsActive binding as before, built as a separate instance for another target.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdp(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>( source.IsActive, true),
			static (global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard source, bool value) => source.IsActive = value,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "IsActive")
			});

	/// <summary>
	/// Reads Color but copies only the extension's Converter; the ConverterParameter is left unset,
	/// so the converter receives no parameter from the markup.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdq(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, string>(static source => new System.ValueTuple<string, bool>(source.Color, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "Color")
			}) {Converter = extension.Converter};

	/// <summary>
	/// Read-only HasColor binding again, refreshed on the "HasColor" name only.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdr(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>(source.HasColor, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "HasColor")
			});

	/// <summary>
	/// Color binding carrying both converter and parameter from the extension, matching the earlier
	/// Color binding that copies both.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bds(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, string>(static source => new System.ValueTuple<string, bool>(source.Color, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "Color")
			}) {Converter = extension.Converter, ConverterParameter = extension.ConverterParameter};

	/// <summary>
	/// Reads ImageUrl as a plain string with no converter and no setter; a null ImageUrl is passed
	/// to the target as is, still flagged as a successful read.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdt(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, string>(static source => new System.ValueTuple<string, bool>(source.ImageUrl, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "ImageUrl")
			});

	/// <summary>
	/// One-way bool from HasImage; paired with ImageUrl it can govern whether the image is shown,
	/// refreshing only on "HasImage".
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdu(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>( source.HasImage, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "HasImage")
			});

	/// <summary>
	/// Reads ShowPlaceholder one way; the card, not this binding, decides its value, and the target
	/// updates when "ShowPlaceholder" is raised.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdv(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>( source.ShowPlaceholder, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "ShowPlaceholder")
			});

	/// <summary>
	/// Final read-only HasColor binding, with the same getter and single "HasColor" handler as the
	/// other HasColor methods.
	/// </summary>
	internal static global::Microsoft.Maui.Controls.BindingBase bdw(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) 
		=> new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, bool>(static source => new System.ValueTuple<bool, bool>( source.HasColor, true),
			null,
			new[] {
				new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CatalogSectionCard, object>, string>(static source => source, "HasColor")
			});
}
