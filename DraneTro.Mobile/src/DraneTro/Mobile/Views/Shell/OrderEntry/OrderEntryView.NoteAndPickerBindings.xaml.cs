/*
 * Builds the compiled bindings for the order entry view's note editor, order type picker and
 * courier tender picker as static factories on the partial view class. Each factory passes a
 * static lambda to BindingBase.Create, so the path is checked at compile time and nothing from the
 * view instance is captured. Most bindings read OrderEntryViewModel, while the option bindings
 * read one OrderTypeOption.
 */
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Core.ViewModels.OrderEntry.OptionsPicker;
using DraneTro.Core.ViewModels.OrderEntry.TenderPicker;
using DraneTro.Core.ViewModels.OrderEntry.TenderPicker.Courier;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Popups;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
    {
        // Note editor

        internal static BindingBase NoteDraftBinding(BindingMode mode) =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.NoteDraft, mode);

        /// <summary>
        /// No mode is passed here, so Create keeps its default, and the target property's own
        /// default mode applies; the same holds for every factory below except NoteDraftBinding.
        /// </summary>
        internal static BindingBase CancelNoteCommandBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.CancelNoteCommand);

        internal static BindingBase SaveNoteCommandBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.SaveNoteCommand);

        // Order type picker

        internal static BindingBase ShownOrderTypesBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.ShownOrderTypes);

        /// <summary>
        /// The source type is OrderTypeOption, so this binding resolves only where the binding
        /// context is a single option, such as an item shown from ShownOrderTypes.
        /// </summary>
        internal static BindingBase OrderTypeIsSelectedBinding() =>
            BindingBase.Create(static (OrderTypeOption option) => option.IsSelected);

        internal static BindingBase OrderTypeLabelBinding() =>
            BindingBase.Create(static (OrderTypeOption option) => option.Label);

        internal static BindingBase OrderTypeSelectCommandBinding() =>
            BindingBase.Create(static (OrderTypeOption option) => option.SelectCommand);

        internal static BindingBase CloseOrderTypePickerCommandBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.CloseOrderTypePickerCommand);

        // Courier tender picker

        internal static BindingBase ChooseCourierCashCommandBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.ChooseCourierCashCommand);

        /// <summary>
        /// Cash and card each expose two separate flags, preselected and outline, which are read as
        /// given rather than derived from each other here.
        /// </summary>
        internal static BindingBase IsCourierCashPreselectedBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.IsCourierCashPreselected);

        internal static BindingBase IsCourierCashOutlineBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.IsCourierCashOutline);

        internal static BindingBase ChooseCourierCardCommandBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.ChooseCourierCardCommand);

        internal static BindingBase IsCourierCardPreselectedBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.IsCourierCardPreselected);

        internal static BindingBase IsCourierCardOutlineBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.IsCourierCardOutline);

        internal static BindingBase CloseCourierTenderPickerCommandBinding() =>
            BindingBase.Create(static (OrderEntryViewModel vm) => vm.CloseCourierTenderPickerCommand);
    }
}
