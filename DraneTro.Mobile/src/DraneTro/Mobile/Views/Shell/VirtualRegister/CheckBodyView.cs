/*
 * Builds the typed bindings that CheckBodyView's markup uses, each one reading a single property
 * of a row view model and pushing it to a target. The first four read an OpenCheckRow: its queued
 * flag, its queue status text, its empty-items flag and its item list. The rest read an
 * OrderItemRow, which is the element type of that item list. Every factory passes a getter that
 * returns the property value with a success flag of true, no setter, and one change handler that
 * names the same property. Only the Status, TotalPrice, Discount and NetPrice factories read the
 * extension they are given, and they copy only its Converter.
 */
namespace DraneTro.Mobile.Views.Shell.VirtualRegister
{
    public partial class CheckBodyView : global::Microsoft.Maui.Controls.ContentView
    {
        /// <summary>
        /// Returns a new binding from OpenCheckRow.IsQueued to a bool target. The extension
        /// argument is not read, so none of its settings (converter, mode, fallback) are carried
        /// into the result.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateIsQueuedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The getter returns (IsQueued, true); the true flag marks the read as successful.
            // Passing null as the setter means the binding cannot write a target value back into
            // the row. The single handler tuple returns the row itself and the name "IsQueued", so
            // the binding re-reads only when the row reports a change under that exact name.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (source.IsQueued, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => { return source; }, "IsQueued"),});
        }

        /// <summary>
        /// Returns a new binding from OpenCheckRow.QueuedStatus to a string target, without reading
        /// the extension. The result is read-only, just like the IsQueued binding above.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateQueuedStatusBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // If the property is renamed, the string "QueuedStatus" must change with it. A stale
            // name would stop change notifications from matching, and the label would keep showing
            // the first value it read.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, string> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (source.QueuedStatus, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => { return source; }, "QueuedStatus"),});
        }

        /// <summary>
        /// Returns a new read-only binding from OpenCheckRow.HasNoItems to a bool target. Like the
        /// other OpenCheckRow factories, it ignores the extension it is given.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateHasNoItemsBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The getter reads HasNoItems directly on each refresh and caches nothing. The target
            // therefore always shows what the row reports at the moment it raises a change for
            // "HasNoItems".
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (source.HasNoItems, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => { return source; }, "HasNoItems"),});
        }

        /// <summary>
        /// Returns a new binding from OpenCheckRow.Items, a nullable read-only list of
        /// OrderItemRow, without reading the extension. The factories from CreateStatusBinding
        /// onward take OrderItemRow as their source, which is the element type of this list.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateItemsBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The success flag is always true, even when Items is null, so a null list reaches the
            // target as a real value rather than as a failed lookup. Only a change raised under
            // "Items" triggers a refresh. Replacing the list on the row updates the target when
            // that change is raised, but adding or removing elements is not watched by this
            // handler.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Collections.Generic.IReadOnlyList<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow>?> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (source.Items, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => { return source; }, "Items"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.Status, an OrderItemStatus value, to a target.
        /// This is one of the four factories that read the extension argument.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateStatusBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The binding is held in a local so its Converter can be set before it is returned.
            // The getter, the null setter and the single "Status" handler follow the same pattern
            // as the other factories.
            global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::DraneTro.Contracts.Order.OrderItemStatus> __typedBinding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::DraneTro.Contracts.Order.OrderItemStatus> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.Status, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "Status"),});
            // Copies the converter declared in markup onto the binding. The enum value reaches the
            // target through that converter, and if the extension's Converter is null, no
            // conversion is applied. No other extension setting is copied.
            __typedBinding.Converter = @extension.Converter;
            return __typedBinding;
        }

        /// <summary>
        /// Returns a new read-only binding from OrderItemRow.Name to a string target. The extension
        /// argument is not read.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateNameBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.Name, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "Name"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.CourseLabel, a nullable string, without reading
        /// the extension.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateCourseLabelBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // A null CourseLabel is reported as a successful read, so the target receives null
            // itself. It does not get a fallback value from this binding.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string?> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.CourseLabel, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "CourseLabel"),});
        }

        /// <summary>
        /// Returns a new read-only binding from OrderItemRow.HasCourse to a bool target. It is
        /// refreshed separately from CourseLabel, because each binding listens only for its own
        /// property name.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateHasCourseBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.HasCourse, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "HasCourse"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.IsCourseWaiting to a bool target, without
        /// reading the extension.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateIsCourseWaitingBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.IsCourseWaiting, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "IsCourseWaiting"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.Notes, a nullable string, without reading the
        /// extension.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateNotesBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // A change raised for "Notes" refreshes only this binding. The HasNote binding below
            // updates only if the row also raises a change under "HasNote".
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string?> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.Notes, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "Notes"),});
        }

        /// <summary>
        /// Returns a new read-only binding from OrderItemRow.HasNote to a bool target.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateHasNoteBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.HasNote, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "HasNote"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.RejectionText, a nullable string. As with Notes,
        /// a null value is passed on as a successful read.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateRejectionTextBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string?> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.RejectionText, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "RejectionText"),});
        }

        /// <summary>
        /// Returns a new read-only binding from OrderItemRow.HasRejectionNote to a bool target. It
        /// listens only for changes under that name, separately from RejectionText.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateHasRejectionNoteBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.HasRejectionNote, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "HasRejectionNote"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.Quantity. The property is typed as a nullable
        /// string rather than a number, so the target receives text or null. No converter is copied
        /// from the extension.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateQuantityBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string?> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.Quantity, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "Quantity"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.TotalPrice, a decimal, and copies the
        /// extension's converter onto it.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateTotalPriceBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, decimal> __typedBinding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, decimal> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.TotalPrice, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "TotalPrice"),});
            // Any conversion of the decimal, for example into display text, comes only from the
            // converter given in markup. Other extension settings, such as a string format, are
            // not copied.
            __typedBinding.Converter = @extension.Converter;
            return __typedBinding;
        }

        /// <summary>
        /// Returns a new read-only binding from OrderItemRow.HasDiscount to a bool target.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateHasDiscountBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.HasDiscount, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "HasDiscount"),});
        }

        /// <summary>
        /// Builds the same HasDiscount binding as CreateHasDiscountBinding, but each call returns
        /// its own binding object. Two targets bound to HasDiscount therefore each get a separate
        /// instance and do not share one.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateSecondHasDiscountBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.HasDiscount, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "HasDiscount"),});
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.Discount, a decimal, and copies the extension's
        /// converter onto it.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateDiscountBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, decimal> __typedBinding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, decimal> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.Discount, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "Discount"),});
            // As with TotalPrice, the decimal reaches the target through the markup's converter
            // when one is given, and otherwise unchanged.
            __typedBinding.Converter = @extension.Converter;
            return __typedBinding;
        }

        /// <summary>
        /// Returns a new binding from OrderItemRow.NetPrice, a decimal, and copies the extension's
        /// converter onto it. This binding does not compute NetPrice from TotalPrice and Discount;
        /// it reads the row's own value.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase CreateNetPriceBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, decimal> __typedBinding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, decimal> (static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (source.NetPrice, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>[]{ new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, global::System.Object?>, global::System.String>(static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => { return source; }, "NetPrice"),});
            // This is the last of the four converter-copying factories. As in the others, the
            // converter is set before the binding is returned, so it is in place before the
            // binding is applied to a target.
            __typedBinding.Converter = @extension.Converter;
            return __typedBinding;
        }
    }
}
