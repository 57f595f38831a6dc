/*
 * Builds the typed bindings used by the order entry view: each static factory takes the markup's
 * BindingExtension and returns a new .NET MAUI TypedBinding for one property. The source is a
 * CheckTabRow, an OrderEntryViewModel or a PreviewItemRow. Each binding gets three parts: a getter
 * that reads the property directly, an optional setter, and a one-entry handler list naming that
 * same property, so the binding reads the value again when the source raises a change for that
 * name. The factories share no state and can be called in any order, and each call returns a
 * separate binding. Only three use the extension: two copy its Mode and one copies its Converter.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, global::DraneTro.Mobile.Views.Shell.OrderEntry.IOrderEntryView, global::DraneTro.Mobile.Views.Base.IBaseShellView, global::System.IDisposable
    {
        /// <summary>
        /// Binds a row's RenameCommand as a read-only value. The getter pairs the command with
        /// true, which marks every read as successful, so the value always goes to the target. The
        /// extension argument is never read, so any Mode, Converter or StringFormat written on it
        /// in markup has no effect on this binding.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anc(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // With no setter supplied, the target has no way to write into the row, whatever mode
            // the target property defaults to.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.RenameCommand), true));
            // The single handler returns the row itself and names RenameCommand. The binding
            // therefore listens to the row's PropertyChanged and reads the command again when that
            // name is raised. If the row replaces the command without raising it, the target keeps
            // the old command.
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>)((global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => source), "RenameCommand")
            };
            // The constructor takes the getter, then the setter, then the handlers. Swapping the
            // first two would not compile because their delegate types differ.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// Binds ShowDeleteButton one way from the row. The getter hands the bool to the target
        /// unchanged, with no converter in between, so the target property must accept a bool
        /// directly.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ane(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // A null setter means a target that changes this value cannot push it back to
            // ShowDeleteButton.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, bool> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, (bool, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.ShowDeleteButton), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>)((global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => source), "ShowDeleteButton")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, bool>(c, b, p);
        }
        /// <summary>
        /// Binds DeleteCommand in the same read-only way as RenameCommand. The command object
        /// reaches the target as is, and whether it can run is left to the command's own
        /// CanExecute, which this binding never touches.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anf(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.DeleteCommand), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>)((global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => source), "DeleteCommand")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// IsActive is the only CheckTabRow property here with a setter, so a control's change can
        /// flow back into the row. Mode is not copied from the extension, so the direction follows
        /// the target property's default binding mode: a two-way target writes through the setter,
        /// and a one-way target never calls it.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ang(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The lambda captures nothing and receives the row as an argument, so the same setter
            // works for whichever row becomes the source.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, bool> b = static (source, value) => source.IsActive = value;
            // This getter is named d instead of c but has the same role, and it is passed first to
            // the constructor.
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, (bool, bool)> d = (global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.IsActive), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, object>)((global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow source) => source), "IsActive")
            };
            // When a two-way write sets IsActive, the row presumably raises the same IsActive
            // change that this handler watches, so the target reads the value again.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.CheckTabRow, bool>(d, b, p);
        }
        /// <summary>
        /// From here the source is OrderEntryViewModel instead of a row. IsTabAddVisible is read
        /// one way, and the handler watches the view model itself for that name.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anh(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (bool, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.IsTabAddVisible), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "IsTabAddVisible")
            };
            // No Mode is copied, so even if markup asks for TwoWay there is no setter to carry a
            // value back into IsTabAddVisible.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(c, b, p);
        }
        /// <summary>
        /// Binds AddTabCommand as a read-only command reference. The target invokes whatever
        /// command object the view model currently exposes.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ani(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.AddTabCommand), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "AddTabCommand")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// Binds IsFieldsBarVisible one way. The bool is read directly with no conversion, so a
        /// visibility-style target receives true or false as is.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anj(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (bool, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.IsFieldsBarVisible), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "IsFieldsBarVisible")
            };
            // A null setter means the target cannot turn the fields bar on or off through this
            // binding.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(c, b, p);
        }
        /// <summary>
        /// Binds IsGuestsVisible one way from the view model. The guest count text and its step
        /// commands below have their own bindings and are not affected by this flag.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ank(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (bool, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.IsGuestsVisible), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "IsGuestsVisible")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(c, b, p);
        }
        /// <summary>
        /// CheckGuestsText has both a setter and the extension's Mode, so the markup decides
        /// whether edits flow back. With TwoWay, each change from the target calls the setter,
        /// which assigns the string to CheckGuestsText without any parsing or checks in this
        /// method.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anl(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The setter passes on whatever string the target supplies, including an empty string
            // or null, and leaves any validation to the view model's property.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, string> b = static (source, value) => source.CheckGuestsText = value;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (string, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((string, bool))(global::System.ValueTuple.Create((string)(source.CheckGuestsText), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "CheckGuestsText")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, string>(c, b, p) {
                // Copying Mode is what lets a markup-specified direction take effect. Without it,
                // the binding would use the target property's default mode.
                Mode = @extension.Mode,
            };
        }
        /// <summary>
        /// Binds StepCheckGuestsUpCommand read-only. Along with the down command it lets the target
        /// change the guest count through commands instead of editing CheckGuestsText.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anm(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.StepCheckGuestsUpCommand), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "StepCheckGuestsUpCommand")
            };
            // The command reference is handed over unchanged, and any limit on how far it can step
            // is enforced in the view model.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// Binds StepCheckGuestsDownCommand in the same read-only form as the up command. The two
        /// bindings are independent, and each watches only its own property name.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ann(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.StepCheckGuestsDownCommand), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "StepCheckGuestsDownCommand")
            };
            // Because there is no setter, the target cannot replace the command on the view model.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// Binds IsPagerVisible one way. It works on its own, apart from the guest controls, so
        /// either group can be shown while the other is hidden.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ano(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (bool, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.IsPagerVisible), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "IsPagerVisible")
            };
            // The bool reaches the target without conversion, and the view model must raise
            // IsPagerVisible for the target to update.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(c, b, p);
        }
        /// <summary>
        /// Binds PagerText in the same shape as CheckGuestsText: a setter plus the extension's
        /// Mode, so markup can make the pager text editable.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anp(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // In two-way use, the raw string from the target is written into PagerText, and any
            // conversion to a page number happens in the view model, not here.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, string> b = static (source, value) => source.PagerText = value;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (string, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((string, bool))(global::System.ValueTuple.Create((string)(source.PagerText), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "PagerText")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, string>(c, b, p) {
                // Without this Mode copy the setter above would be used only if the target
                // property itself defaults to two-way.
                Mode = @extension.Mode,
            };
        }
        /// <summary>
        /// Binds StepPagerUpCommand read-only, giving the target a command to step the pager
        /// without editing PagerText.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anq(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.StepPagerUpCommand), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "StepPagerUpCommand")
            };
            // The binding never calls the command itself, so any change to PagerText after
            // stepping comes back through the PagerText binding.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// Binds StepPagerDownCommand read-only. It mirrors the up command and watches only its own
        /// property name.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anr(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool))(global::System.ValueTuple.Create((global::CommunityToolkit.Mvvm.Input.IRelayCommand)(source.StepPagerDownCommand), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "StepPagerDownCommand")
            };
            // Since the setter is null, the down command on the view model cannot be replaced from
            // the view.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(c, b, p);
        }
        /// <summary>
        /// Binds PreviewItems by reference, so the target receives the ObservableCollection itself.
        /// A target that listens to CollectionChanged can follow adds and removes, while this
        /// handler fires only when PreviewItems is replaced with a different collection.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ans(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // A null setter means the target cannot assign a new collection to PreviewItems.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow>> b = null;
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow>, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow>, bool))(global::System.ValueTuple.Create((global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow>)(source.PreviewItems), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "PreviewItems")
            };
            // Each PreviewItemRow in this collection can become the source of the status binding
            // built by the last factory.
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, global::System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow>>(c, b, p);
        }
        /// <summary>
        /// IsPreviewMode has a setter but no copied Mode. Whether a toggle in the view writes back
        /// depends on the target property's default binding mode, as with IsActive.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @ant(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The setter assigns the bool to IsPreviewMode, so a two-way target can switch the
            // view model in and out of preview mode.
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool> b = static (source, value) => source.IsPreviewMode = value;
            // The getter is named d here too, and it is still passed first to the constructor.
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, (bool, bool)> d = (global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => ((bool, bool))(global::System.ValueTuple.Create((bool)(source.IsPreviewMode), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, object>)((global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel source) => source), "IsPreviewMode")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel, bool>(d, b, p);
        }
        /// <summary>
        /// Binds a preview row's Status, a nullable OrderItemStatus, and copies the extension's
        /// Converter. A converter given in markup receives null whenever a row has no status.
        /// Without a converter, the raw nullable enum goes to the target.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase @anu(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow, global::DraneTro.Contracts.Order.OrderItemStatus?> b = null;
            // The getter does not check for null: a missing status is passed on as null with the
            // success flag still true, instead of being treated as a failed read.
            global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow, (global::DraneTro.Contracts.Order.OrderItemStatus?, bool)> c = (global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow source) => ((global::DraneTro.Contracts.Order.OrderItemStatus?, bool))(global::System.ValueTuple.Create((global::DraneTro.Contracts.Order.OrderItemStatus?)(source.Status), true));
            global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow, object>, string>[] p = new global::System.Tuple<global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow, object>, string>[]{
                global::System.Tuple.Create((global::System.Func<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow, object>)((global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow source) => source), "Status")
            };
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Core.ViewModels.OrderEntry.PreviewItemRow, global::DraneTro.Contracts.Order.OrderItemStatus?>(c, b, p) {
                // Only the Converter is taken from the extension. Mode and any ConverterParameter
                // or StringFormat written on it do not reach this binding.
                Converter = @extension.Converter,
            };
        }
    }
}
