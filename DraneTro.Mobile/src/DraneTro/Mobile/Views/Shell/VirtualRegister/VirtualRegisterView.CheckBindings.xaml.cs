/*
 * Supplies typed bindings for the check cards of the register view, each built by Binding.Create
 * from a lambda over a row object, so property paths are checked at compile time and not looked up
 * by string at run time. Each call returns a new BindingBase. Most methods read a CheckGroupRow;
 * the last two read an OpenCheckRow and only resolve where that row is the binding context.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

/// <summary>
/// Virtual-register detail view: presents the check cards of each <c>CheckGroupRow</c>.
/// A group with a single check shows that check's body and its next-course / pay / complete /
/// paid / refund / cancel actions; a group with several checks shows one expandable card per
/// check, labelled with the check number.
/// </summary>
public partial class VirtualRegisterView : BaseShellView<VirtualRegisterViewModel>, IVirtualRegisterView
{
    /// <summary>
    /// Each visibility flag and its command are separate bindings, so a control's visibility and
    /// its action can be bound to the group row independently.
    /// </summary>
    internal static BindingBase ShowSingleNextCourseBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSingleNextCourse);
    }

    internal static BindingBase SingleStartNextCourseCommandBinding()
    {
        // With the null-conditional path, a null Single gives the target a null command; the other
        // Single?.* command bindings below behave the same way.
        return Binding.Create(static (CheckGroupRow source) => source.Single?.StartNextCourseCommand);
    }

    internal static BindingBase ShowSinglePayBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSinglePay);
    }

    internal static BindingBase SinglePayCommandBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.Single?.PayCommand);
    }

    internal static BindingBase ShowSingleCompleteBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSingleComplete);
    }

    internal static BindingBase SingleCompleteCommandBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.Single?.CompleteCommand);
    }

    internal static BindingBase ShowSinglePaidBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSinglePaid);
    }

    internal static BindingBase ShowSingleRefundBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSingleRefund);
    }

    internal static BindingBase SingleRefundCommandBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.Single?.RefundCommand);
    }

    internal static BindingBase ShowSingleOpenActionsBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSingleOpenActions);
    }

    internal static BindingBase SingleCancelCommandBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.Single?.CancelCommand);
    }

    internal static BindingBase ShowSingleBodyBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowSingleBody);
    }

    /// <summary>
    /// Binds the whole Single object, so a nested template can take it as its context.
    /// </summary>
    internal static BindingBase SingleCheckBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.Single);
    }

    internal static BindingBase ShowMultiBodyBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.ShowMultiBody);
    }

    /// <summary>
    /// Checks exposes a collection on the group row; OpenCheckRow bindings below need an
    /// OpenCheckRow as their source, not the group.
    /// </summary>
    internal static BindingBase ChecksBinding()
    {
        return Binding.Create(static (CheckGroupRow source) => source.Checks);
    }

    /// <summary>
    /// IsExpanded is read from each OpenCheckRow, so every card keeps its own expanded state.
    /// </summary>
    internal static BindingBase CheckIsExpandedBinding()
    {
        return Binding.Create(static (OpenCheckRow source) => source.IsExpanded);
    }

    internal static BindingBase CheckLabelBinding()
    {
        return Binding.Create(static (OpenCheckRow source) => source.Label);
    }
}
