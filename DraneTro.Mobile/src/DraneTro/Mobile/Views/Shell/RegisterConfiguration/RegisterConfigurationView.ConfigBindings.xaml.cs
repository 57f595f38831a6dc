/*
 * Builds typed data bindings from a RegisterConfigurationViewModel to members of its Config
 * object, one static factory per bound member, so the page reaches those members through delegates
 * rather than looking properties up by name at run time. Each factory pairs a getter, an optional
 * setter and a list of path handlers, and hands all three to a MAUI TypedBinding. Getters and
 * setters step through Config with null checks, so a binding stays usable while Config is null.
 * The handlers name the two path steps, Config on the view model and the leaf member on Config,
 * whose change notices prompt a fresh read. The factories share no state, can be called in any
 * order, and each call returns a new binding.
 */
using Microsoft.Maui.Controls.Internals;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration
{
    public partial class RegisterConfigurationView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel>, global::DraneTro.Mobile.Views.Shell.RegisterConfiguration.IRegisterConfigurationView
    {
        /// <summary>
        /// Binding for Config.IsOrderTypeEnabled that can both read and write; the
        /// AggressiveInlining attribute only asks the JIT to inline the call and does not change
        /// the binding it returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_0(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // Writes back only when Config exists; with Config null a toggled value is dropped
            // with no error, so a switch moved before Config is assigned leaves the view model
            // unchanged.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsOrderTypeEnabled = value; } };
            // The getter returns a (value, true) pair: with Config null, the null-conditional
            // gives null and ?? default turns it into false, so the control shows off instead of
            // failing, and the true flag tells the binding the value is usable either way.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsOrderTypeEnabled ?? default, true);
            // The handler array has one entry per path step: the first watches the view model for
            // a change named Config, the second watches whichever object Config currently is for a
            // change named IsOrderTypeEnabled, so replacing Config or flipping the flag both
            // trigger a re-read.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsOrderTypeEnabled"),
                }
                );
            // Each call builds a fresh binding object, so two controls bound through this factory
            // never share one.
            return binding;
        }

        /// <summary>
        /// Binding for Config.OpenOrderTypesCommand, the relay command a control such as a button
        /// or tap gesture invokes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_1(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // No setter is given, so this binding can read the command from Config but has no way
            // to put a command back into it.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand> setter = null;
            // With Config null the getter yields (null, true), so the control receives a null
            // command at first; once Config is assigned, the Config handler causes a new read that
            // supplies the real command.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> getter = (source) => (source.Config?.OpenOrderTypesCommand, true);
            // Same two-step path as the other factories; the second handler reacts to
            // OpenOrderTypesCommand changing on Config, so assigning a new command instance there
            // also reaches the control.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "OpenOrderTypesCommand"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Binding for Config.FieldsError, a string, readable and writable through the setter
        /// below.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_2(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // As with the flags, text is stored into FieldsError only when Config is present; a
            // write while Config is null is discarded.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, string> setter = (source, value) => { var target = source.Config; if (target is not null) { target.FieldsError = value; } };
            // No ?? default is needed here: for a string the null-conditional already yields null
            // when Config is null, and null is what the control receives.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (string, bool)> getter = (source) => (source.Config?.FieldsError, true);
            // The handlers watch Config on the view model and FieldsError on Config, so setting
            // FieldsError, or swapping Config for one with a different message, updates the bound
            // control.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, string>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "FieldsError"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Same getter, setter and path as _2 for FieldsError; the only difference is the converter
        /// step taken from the markup extension before returning.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_3(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // Setter identical to _2: writes go into FieldsError only while Config is non-null.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, string> setter = (source, value) => { var target = source.Config; if (target is not null) { target.FieldsError = value; } };
            // Getter identical to _2: a null Config gives a null string with the true flag.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (string, bool)> getter = (source) => (source.Config?.FieldsError, true);
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, string>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "FieldsError"),
                }
                );
            ((TypedBindingBase)binding).Converter = @extension.Converter;
            // The binding now carries the Converter copied from the extension on the line above,
            // so values read from FieldsError pass through that converter before reaching the
            // control, and values written back pass through its ConvertBack; in _2 the string goes
            // through unchanged.
            return binding;
        }

        /// <summary>
        /// Binding for Config.IsMultiCheckEnabled, built the same way as the order-type flag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_4(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // A write while Config is null is ignored; for example, toggling the control on before
            // Config is loaded leaves IsMultiCheckEnabled unset, and the later read after Config
            // arrives shows the stored value instead.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsMultiCheckEnabled = value; } };
            // Null Config reads as false through ?? default, so the control starts unchecked until
            // a Config is present.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsMultiCheckEnabled ?? default, true);
            // Handlers watch Config and then IsMultiCheckEnabled, the only two names whose change
            // notices make this binding read again.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsMultiCheckEnabled"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Binding for Config.IsCoursesEnabled; same null rules as the other flags: reads as false
        /// and ignores writes while Config is null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_5(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsCoursesEnabled = value; } };
            // The getter yields (false, true) for a null Config and (Config.IsCoursesEnabled,
            // true) otherwise.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsCoursesEnabled ?? default, true);
            // The second handler names IsCoursesEnabled, so a change notice for any other Config
            // member does not refresh this binding.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsCoursesEnabled"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Binding for Config.IsSplitReceiptEnabled, readable and writable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_6(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // The setter reads source.Config once into a local and tests that, so the check and
            // the assignment use the same object.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsSplitReceiptEnabled = value; } };
            // Reads false until Config exists, then the stored flag.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsSplitReceiptEnabled ?? default, true);
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsSplitReceiptEnabled"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Binding for Config.IsPaymentFirstRequired, readable and writable with the usual null
        /// handling.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_7(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // Writes land on the current Config only; after Config is replaced, earlier writes
            // stay on the old object and the control re-reads from the new one.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsPaymentFirstRequired = value; } };
            // Null Config reads as false, so the control shows the flag as not required until
            // Config is assigned.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsPaymentFirstRequired ?? default, true);
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsPaymentFirstRequired"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Binding for Config.IsOverpayEnabled, readable and writable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_8(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // Stored only while Config is non-null, like every other setter here.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsOverpayEnabled = value; } };
            // Reads false for a null Config, otherwise the current IsOverpayEnabled value.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsOverpayEnabled ?? default, true);
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsOverpayEnabled"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Same getter, setter and path as _8 for IsOverpayEnabled; when two controls each use one
        /// of these bindings, a write through either reaches the same Config property, and the
        /// other control picks it up through its IsOverpayEnabled handler.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_9(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // Setter identical to _8.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool> setter = (source, value) => { var target = source.Config; if (target is not null) { target.IsOverpayEnabled = value; } };
            // Getter identical to _8.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (bool, bool)> getter = (source) => (source.Config?.IsOverpayEnabled ?? default, true);
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, bool>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "IsOverpayEnabled"),
                }
                );
            return binding;
        }

        /// <summary>
        /// Binding for Config.OverpayModifierOptions, a read-only list of
        /// ConfigOption&lt;ModifierDto&gt; items for a control to display.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal static global::Microsoft.Maui.Controls.BindingBase __MauiInlineBinding_10(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
        {
            // No setter: the control can read the option list but the binding cannot assign a list
            // back to Config.
            System.Action<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Collections.Generic.IReadOnlyList<global::DraneTro.Core.ViewModels.Settings.ConfigOption<global::DraneTro.Contracts.Catalog.ModifierDto>>> setter = null;
            // Hands over whatever list Config holds, or null when Config is null; a null list
            // reaches the control in that case, since no ?? default is applied here.
            System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, (global::System.Collections.Generic.IReadOnlyList<global::DraneTro.Core.ViewModels.Settings.ConfigOption<global::DraneTro.Contracts.Catalog.ModifierDto>>, bool)> getter = (source) => (source.Config?.OverpayModifierOptions, true);
            // Handlers react to Config being replaced and to OverpayModifierOptions being assigned
            // on Config, so a new list object reaches the control through either route.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Collections.Generic.IReadOnlyList<global::DraneTro.Core.ViewModels.Settings.ConfigOption<global::DraneTro.Contracts.Catalog.ModifierDto>>>(getter, setter,
                new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>[]{
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source, "Config"),
                    new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object>, string>((global::DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel source) => source.Config, "OverpayModifierOptions"),
                }
                );
            // The returned binding has no converter, so the list goes to the control as the same
            // typed IReadOnlyList the getter produced.
            return binding;
        }
    }
}
