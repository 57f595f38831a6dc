/*
 * Builds the typed bindings that connect the sign-up page's controls to a SignUpHostViewModel,
 * with one static factory per bound path. Each factory returns a TypedBinding made of three parts:
 * a getter that reads the value straight from the view model, an optional setter that writes user
 * input back, and a handler list naming which object and property to watch for change
 * notifications. Values under Form and UserNameStatus are reached through an intermediate object
 * that may be null, so their getters fall back to false or null and their setters drop writes
 * while that object is null. The factories share no state and can be called in any order.
 */
namespace DraneTro.Mobile.Views.Auth.SignUp
{
    public partial class SignUpPage : global::DraneTro.Mobile.Views.Base.BasePage<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel>, global::DraneTro.Mobile.Views.Auth.SignUp.ISignUpPage, global::DraneTro.Mobile.Views.Base.IBasePage, global::System.IDisposable
    {
        /// <summary>
        /// Returns a binding for Form.SeedDemoData with a setter, so a toggle can write back. The
        /// extension argument is never read here, so a mode written in the markup is not copied
        /// onto this binding and it keeps its default mode.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase buq(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // The getter always reports success, so a missing Form yields a valid false rather
            // than a failed lookup, and the control shows off. The setter reads Form once into a
            // local, so a null Form just discards the value. The two handler pairs watch Form on
            // the host and SeedDemoData on the current Form, so replacing Form re-reads the value
            // and follows the new instance.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.Form?.SeedDemoData ?? false, true), static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source, bool value) => { global::DraneTro.Core.ViewModels.SignUpViewModel? o; if ((o = source.Form) != null) { o.SeedDemoData = value; } }, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "Form"), new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source.Form, "SeedDemoData")});
            return binding;
        }

        /// <summary>
        /// Builds the same binding as buq: same getter, setter and handlers, and it likewise
        /// ignores the extension argument. Each call still returns a separate binding instance, so
        /// two controls bound to SeedDemoData do not share one object.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bur(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // As in buq, with Form null the getter gives false and a toggle on the control changes
            // nothing in the view model until a Form is assigned.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.Form?.SeedDemoData ?? false, true), static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source, bool value) => { global::DraneTro.Core.ViewModels.SignUpViewModel? o; if ((o = source.Form) != null) { o.SeedDemoData = value; } }, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "Form"), new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source.Form, "SeedDemoData")});
            return binding;
        }

        /// <summary>
        /// Binds the host's list of demo preset rows read-only. The null setter means nothing on
        /// the control side is ever pushed back into DemoPresetOptions.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bus(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // The only handler is DemoPresetOptions on the host, so this binding re-reads the
            // value only when the host raises PropertyChanged for that name, for example after
            // assigning a different list.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::System.Collections.Generic.IReadOnlyList<global::DraneTro.Mobile.ViewModels.Auth.SignUp.DemoPresetRow>>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.DemoPresetOptions, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "DemoPresetOptions")});
            return binding;
        }

        /// <summary>
        /// Binds SelectedDemoPreset in both directions without an intermediate object. The setter
        /// writes whatever it receives, null included, so clearing the selection on the control
        /// sets SelectedDemoPreset to null on the host.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase but(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // The value type is the nullable row, so a host with no selection reads back as null
            // with success true, which leaves the picker with nothing selected.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::DraneTro.Mobile.ViewModels.Auth.SignUp.DemoPresetRow?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.SelectedDemoPreset, true), static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source, global::DraneTro.Mobile.ViewModels.Auth.SignUp.DemoPresetRow? value) => { source.SelectedDemoPreset = value; }, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "SelectedDemoPreset")});
            return binding;
        }

        /// <summary>
        /// Binds Form.TermsAccepted, for the terms consent check box. This factory and bvb are the
        /// two here that copy extension.Mode onto the binding, so the mode chosen in the markup
        /// decides whether edits flow back.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase buu(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // A null Form reads as false, unchecked, and the setter drops a tick made while Form
            // is null. Watching Form as well as TermsAccepted makes a newly assigned Form's value
            // appear at once.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.Form?.TermsAccepted ?? false, true), static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source, bool value) => { global::DraneTro.Core.ViewModels.SignUpViewModel? o; if ((o = source.Form) != null) { o.TermsAccepted = value; } }, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "Form"), new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source.Form, "TermsAccepted")}) { Mode = extension.Mode };
            return binding;
        }

        /// <summary>
        /// Read-only binding for the terms sentence text. When the host's TermsSentence is null,
        /// the getter passes null through and the label is left to its own handling of a null text.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase buv(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // Only TermsSentence on the host is watched, so the text changes on screen only when
            // the host raises PropertyChanged for that property.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, string?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.TermsSentence, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "TermsSentence")});
            return binding;
        }

        /// <summary>
        /// Exposes OpenTermsCommand as an IAsyncRelayCommand for a tap target in the terms
        /// sentence. Command bindings carry no setter, so the control can never replace the host's
        /// command.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase buw(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // The command is read when the binding attaches and again only on a PropertyChanged
            // for OpenTermsCommand. A command swapped in later without that notification is not
            // seen by the control.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.OpenTermsCommand, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "OpenTermsCommand")});
            return binding;
        }

        /// <summary>
        /// Same shape as buw for OpenPrivacyCommand. The two commands are watched separately by
        /// name, so raising a change for one does not refresh the other.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bux(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.OpenPrivacyCommand, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "OpenPrivacyCommand")});
            return binding;
        }

        /// <summary>
        /// Binds NextCommand, which the host exposes as a plain IRelayCommand, unlike the
        /// asynchronous Back and Open commands around it.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase buy(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // Read-only. A null NextCommand is passed through as null with success true, leaving
            // the bound button with no command.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.NextCommand, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "NextCommand")});
            return binding;
        }

        /// <summary>
        /// Binds BackCommand as an IAsyncRelayCommand, read-only and watched only by its own name
        /// on the host.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase buz(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.BackCommand, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "BackCommand")});
            return binding;
        }

        /// <summary>
        /// Read-only flag for whether the account step is showing, typically driving visibility. It
        /// has no fallback, since IsAccountStep is read directly on the host, which the binding
        /// needs as its source.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bva(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // The view follows step changes only when the host raises PropertyChanged for
            // IsAccountStep.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.IsAccountStep, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "IsAccountStep")});
            return binding;
        }

        /// <summary>
        /// Binds Form.UserName and copies extension.Mode, so the markup decides whether typing
        /// flows back.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bvb(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // With Form null the getter returns a null string and the entry shows nothing, and
            // text typed meanwhile is dropped by the setter's null check. The Form handler makes
            // the entry pick up UserName from a newly assigned Form.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, string?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.Form?.UserName, true), static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source, string? value) => { global::DraneTro.Core.ViewModels.SignUpViewModel? o; if ((o = source.Form) != null) { o.UserName = value; } }, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "Form"), new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source.Form, "UserName")}) { Mode = extension.Mode };
            return binding;
        }

        /// <summary>
        /// Exposes UserNameUnfocusedCommand, which a behaviour or trigger on the user name entry
        /// can invoke when focus leaves it.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bvc(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // Read-only. Like the other command bindings, it refreshes only when the host raises
            // PropertyChanged for this command's name.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.UserNameUnfocusedCommand, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "UserNameUnfocusedCommand")});
            return binding;
        }

        /// <summary>
        /// Reads IsError from the current UserNameStatus. A null status gives false, so no error
        /// styling shows before a status exists.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bvd(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // Both handler levels matter: a new UserNameStatus object raises the change on the
            // host, and a change to IsError on the same object raises it on that object. Watching
            // only the host would miss in-place updates.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.UserNameStatus?.IsError ?? false, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "UserNameStatus"), new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source.UserNameStatus, "IsError")});
            return binding;
        }

        /// <summary>
        /// Companion to bvd for IsSuccess, read-only, with the same two-level watch on
        /// UserNameStatus.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase bve(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        {
            // With UserNameStatus null, both this binding and bvd give false, so neither the
            // success state nor the error state shows. With a status present, each flag is read on
            // its own from that object.
            var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => (source.UserNameStatus?.IsSuccess ?? false, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>[]{new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source, "UserNameStatus"), new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel, object?>, string?>(static (global::DraneTro.Mobile.ViewModels.Auth.SignUp.SignUpHostViewModel source) => source.UserNameStatus, "IsSuccess")});
            return binding;
        }
    }
}
