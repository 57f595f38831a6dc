/*
 * Builds typed bindings for the order-entry customizer panel. Each static method takes the
 * markup's BindingExtension and returns a TypedBinding that reads one property straight off a
 * known source type. Panel-level state comes from OrderEntryViewModel, the current modifier group
 * from ModifierGroupRow, each variant from VariantOption and order-type choices from
 * OrderTypeOption. Every binding registers one change handler through Handlers, so it refreshes
 * only when its source raises PropertyChanged for that exact property name. All but
 * VariantIsSelectedBinding pass a null setter and so only read from the source.
 */
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using DraneTro.Core.ViewModels.OrderEntry;
using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Core.ViewModels.Shell;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
    {
        /// <summary>
        /// Returns a one-element handler list whose selector yields the source object itself, so
        /// the binding listens on that object for propertyName alone. For example,
        /// Handlers&lt;VariantOption&gt;("Name") makes the binding react to VariantOption.Name
        /// changes and to nothing else.
        /// </summary>
        private static Tuple<Func<TSource, object>, string>[] Handlers<TSource>(string propertyName) =>
            new[] { new Tuple<Func<TSource, object>, string>(static source => source, propertyName) };

        /// <summary>
        /// The getter pairs the value with true to report a successful read. Every factory below
        /// uses the same (value, true) shape.
        /// </summary>
        internal static BindingBase OrderTypeSelectCommandBinding(BindingExtension @extension) =>
            new TypedBinding<OrderTypeOption, IRelayCommand>(
                static source => (source.SelectCommand, true), null, Handlers<OrderTypeOption>("SelectCommand"));

        /// <summary>
        /// The four CustomizerGroupVisible factories build identical bindings. Each call returns a
        /// new instance, so each place that uses one gets its own.
        /// </summary>
        internal static BindingBase CustomizerGroupVisibleBinding(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, bool>(
                static source => (source.CustomizerGroupVisible, true), null, Handlers<OrderEntryViewModel>("CustomizerGroupVisible"));

        internal static BindingBase CustomizerGroupVisibleBinding2(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, bool>(
                static source => (source.CustomizerGroupVisible, true), null, Handlers<OrderEntryViewModel>("CustomizerGroupVisible"));

        internal static BindingBase CustomizerHeaderTitleBinding(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, string>(
                static source => (source.CustomizerHeaderTitle, true), null, Handlers<OrderEntryViewModel>("CustomizerHeaderTitle"));

        internal static BindingBase CustomizerGroupVisibleBinding3(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, bool>(
                static source => (source.CustomizerGroupVisible, true), null, Handlers<OrderEntryViewModel>("CustomizerGroupVisible"));

        /// <summary>
        /// The row this yields has the source type that GroupIsRequiredBinding and the neighbouring
        /// ModifierGroupRow bindings read from.
        /// </summary>
        internal static BindingBase CustomizerCurrentGroupBinding(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, ModifierGroupRow>(
                static source => (source.CustomizerCurrentGroup, true), null, Handlers<OrderEntryViewModel>("CustomizerCurrentGroup"));

        /// <summary>
        /// These four group flags each have their own handler name. A change to IsRequired
        /// refreshes only this binding, not IsOptional, IsMultiSelect or IsInternalUsage.
        /// </summary>
        internal static BindingBase GroupIsRequiredBinding(BindingExtension @extension) =>
            new TypedBinding<ModifierGroupRow, bool>(
                static source => (source.IsRequired, true), null, Handlers<ModifierGroupRow>("IsRequired"));

        internal static BindingBase GroupIsOptionalBinding(BindingExtension @extension) =>
            new TypedBinding<ModifierGroupRow, bool>(
                static source => (source.IsOptional, true), null, Handlers<ModifierGroupRow>("IsOptional"));

        internal static BindingBase GroupIsMultiSelectBinding(BindingExtension @extension) =>
            new TypedBinding<ModifierGroupRow, bool>(
                static source => (source.IsMultiSelect, true), null, Handlers<ModifierGroupRow>("IsMultiSelect"));

        internal static BindingBase GroupIsInternalUsageBinding(BindingExtension @extension) =>
            new TypedBinding<ModifierGroupRow, bool>(
                static source => (source.IsInternalUsage, true), null, Handlers<ModifierGroupRow>("IsInternalUsage"));

        /// <summary>
        /// Command bindings are read-only; the target only invokes the IRelayCommand it receives
        /// and never assigns it back.
        /// </summary>
        internal static BindingBase CancelCustomizerCommandBinding(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, IRelayCommand>(
                static source => (source.CancelCustomizerCommand, true), null, Handlers<OrderEntryViewModel>("CancelCustomizerCommand"));

        internal static BindingBase CustomizerVariantsVisibleBinding(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, bool>(
                static source => (source.CustomizerVariantsVisible, true), null, Handlers<OrderEntryViewModel>("CustomizerVariantsVisible"));

        /// <summary>
        /// The handler fires only when CustomizerVariants is replaced. Items added to or removed
        /// from the existing ObservableCollection reach the target through the collection's own
        /// change notifications.
        /// </summary>
        internal static BindingBase CustomizerVariantsBinding(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, ObservableCollection<VariantOption>>(
                static source => (source.CustomizerVariants, true), null, Handlers<OrderEntryViewModel>("CustomizerVariants"));

        /// <summary>
        /// This is the only factory with a setter, so the binding can write back. When the target's
        /// value changes, the new bool is stored in VariantOption.IsSelected, and a later
        /// PropertyChanged for IsSelected flows back to the target.
        /// </summary>
        internal static BindingBase VariantIsSelectedBinding(BindingExtension @extension) =>
            new TypedBinding<VariantOption, bool>(
                static source => (source.IsSelected, true),
                static (source, value) => source.IsSelected = value,
                Handlers<VariantOption>("IsSelected"));

        internal static BindingBase VariantNameBinding(BindingExtension @extension) =>
            new TypedBinding<VariantOption, string>(
                static source => (source.Name, true), null, Handlers<VariantOption>("Name"));

        /// <summary>
        /// This is the only factory that reads from the extension. It copies the Converter given in
        /// markup, so the decimal Price can be reshaped before it reaches the target; with no
        /// converter set, the raw decimal is passed on.
        /// </summary>
        internal static BindingBase VariantPriceBinding(BindingExtension @extension) =>
            new TypedBinding<VariantOption, decimal>(
                static source => (source.Price, true), null, Handlers<VariantOption>("Price"))
            {
                Converter = @extension.Converter
            };

        internal static BindingBase VariantSelectCommandBinding(BindingExtension @extension) =>
            new TypedBinding<VariantOption, IRelayCommand>(
                static source => (source.SelectCommand, true), null, Handlers<VariantOption>("SelectCommand"));

        internal static BindingBase CustomizerGroupVisibleBinding4(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, bool>(
                static source => (source.CustomizerGroupVisible, true), null, Handlers<OrderEntryViewModel>("CustomizerGroupVisible"));

        internal static BindingBase CustomizerCurrentGroupBinding2(BindingExtension @extension) =>
            new TypedBinding<OrderEntryViewModel, ModifierGroupRow>(
                static source => (source.CustomizerCurrentGroup, true), null, Handlers<OrderEntryViewModel>("CustomizerCurrentGroup"));

        /// <summary>
        /// As with the variants list, this refreshes only when the Modifiers property itself is
        /// replaced; item changes come from the ObservableCollection.
        /// </summary>
        internal static BindingBase GroupModifiersBinding(BindingExtension @extension) =>
            new TypedBinding<ModifierGroupRow, ObservableCollection<ModifierOption>>(
                static source => (source.Modifiers, true), null, Handlers<ModifierGroupRow>("Modifiers"));
    }
}
