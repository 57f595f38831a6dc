/*
 * Builds the bindings for the order check: course separator rows (effective state, reorder target,
 * tap, long-press, move and remove commands) and the check-level view model state and totals. Each
 * method returns a new Binding whose path is a property name taken with nameof. Renaming a
 * property therefore updates the path at compile time, but the path is still resolved at runtime
 * against the BindingContext of the element it is applied to. The subtotal, card discount and
 * coupon discount bindings copy the extension's Converter; the others ignore the extension
 * argument.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using DraneTro.Core.Models;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// The path is just the string "IsEffective". Nothing ties it to CourseSeparatorRow, so it
    /// resolves against whatever object is the BindingContext where it is applied.
    /// </summary>
    internal static BindingBase CourseSeparatorIsEffectiveBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.IsEffective));
    }

    internal static BindingBase CourseSeparatorIsReorderTargetBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.IsReorderTarget));
    }

    internal static BindingBase CourseSeparatorTapCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.TapCommand));
    }

    internal static BindingBase CourseSeparatorLongPressCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.LongPressCommand));
    }

    /// <summary>
    /// Same path as CourseSeparatorIsReorderTargetBinding, but a separate Binding instance is
    /// created, so each target element gets its own binding object.
    /// </summary>
    internal static BindingBase CourseSeparatorIsReorderTargetSecondaryBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.IsReorderTarget));
    }

    internal static BindingBase CourseSeparatorMoveUpCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.MoveUpCommand));
    }

    internal static BindingBase CourseSeparatorMoveDownCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.MoveDownCommand));
    }

    internal static BindingBase CourseSeparatorRemoveCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(CourseSeparatorRow.RemoveCommand));
    }

    /// <summary>
    /// From here the paths name OrderEntryViewModel members, so they only resolve where the
    /// BindingContext exposes them, not inside separator rows.
    /// </summary>
    internal static BindingBase CanAddCourseBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.CanAddCourse));
    }

    internal static BindingBase AddCourseSeparatorCommandBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.AddCourseSeparatorCommand));
    }

    internal static BindingBase IsCheckLoadingBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.IsCheckLoading));
    }

    internal static BindingBase IsCheckEmptyBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.IsCheckEmpty));
    }

    internal static BindingBase IsSummaryVisibleBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.IsSummaryVisible));
    }

    internal static BindingBase SubtotalBinding(BindingExtension extension)
    {
        // The converter comes from the extension. If the extension has none, the property value
        // reaches the target unconverted.
        return new Binding(nameof(OrderEntryViewModel.Subtotal))
        {
            Converter = extension.Converter
        };
    }

    internal static BindingBase HasCardDiscountBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.HasCardDiscount));
    }

    internal static BindingBase CardDiscountBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.CardDiscount))
        {
            Converter = extension.Converter
        };
    }

    internal static BindingBase HasCouponDiscountBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.HasCouponDiscount));
    }

    internal static BindingBase CouponDiscountBinding(BindingExtension extension)
    {
        return new Binding(nameof(OrderEntryViewModel.CouponDiscount))
        {
            Converter = extension.Converter
        };
    }

    internal static BindingBase TaxRowsBinding(BindingExtension extension)
    {
        // No converter is set, so the TaxRows value is handed to the target as it is.
        return new Binding(nameof(OrderEntryViewModel.TaxRows));
    }
}
