/*
 * Builds typed MAUI bindings for the main page's markup. Each internal factory takes the XAML
 * BindingExtension and returns a TypedBinding whose getter reads either a MainViewModel property
 * or a Button's TextColor directly. Most factories go through ViewModelBinding, which adds one
 * change handler on the source itself, so a PropertyChanged event naming that property makes the
 * binding read the value again. The TextColor factories instead copy the extension's Source, so
 * they follow a referenced Button rather than the page's binding context. Every call returns a new
 * binding object, and none are cached or shared.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Main {
    public partial class MainPage : BasePage<MainViewModel>, IMainPage, IBasePage, IDisposable, IShellHost, IHorizontalSwipeTarget {
        /// <summary>
        /// Wraps a getter and an optional setter in a TypedBinding over MainViewModel. The true in
        /// the getter's tuple marks the value as always available. The single handler entry watches
        /// the view model itself under path, so path must equal the property's change-notification
        /// name, which every caller ensures with nameof; a different name would leave the target
        /// stale. When setter is null, changes on the target are not written back to the view
        /// model.
        /// </summary>
        private static TypedBinding<MainViewModel, T> ViewModelBinding<T>(Func<MainViewModel, T> getter, string path, Action<MainViewModel, T> setter = null) {
            return new TypedBinding<MainViewModel, T>(
                source => (getter(source), true),
                setter,
                new[] { new Tuple<Func<MainViewModel, object>, string>(source => source, path) });
        }

        /// <summary>
        /// Reads and writes a Button's TextColor and watches the button itself for TextColor change
        /// notifications.
        /// </summary>
        private static TypedBinding<Button, Color> ReferencedTextColorBinding(BindingExtension extension) {
            var binding = new TypedBinding<Button, Color>(
                source => (source.TextColor, true),
                (source, value) => source.TextColor = value,
                new[] { new Tuple<Func<Button, object>, string>(source => source, nameof(Button.TextColor)) });
            // Takes the source named in the markup; without it the binding would resolve against
            // the inherited binding context instead of the referenced Button.
            binding.Source = extension.Source;
            return binding;
        }

        /// <summary>
        /// The view-model factories ignore the extension argument; only the TextColor factories
        /// read it.
        /// </summary>
        internal static BindingBase CreateHeaderUserNameBinding(BindingExtension extension) {
            return ViewModelBinding<string>(source => source.HeaderUserName, nameof(MainViewModel.HeaderUserName));
        }

        internal static BindingBase CreateOfflineIconInBandBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.IsOfflineIconInBand, nameof(MainViewModel.IsOfflineIconInBand));
        }

        internal static BindingBase CreateOfflineBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.IsOffline, nameof(MainViewModel.IsOffline));
        }

        internal static BindingBase CreateDarkThemeBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.IsDarkTheme, nameof(MainViewModel.IsDarkTheme));
        }

        /// <summary>
        /// Produces the same binding as the other numbered TextColor factories, each bound to the
        /// Source of its own extension.
        /// </summary>
        internal static BindingBase CreateReferencedTextColorBinding(BindingExtension extension) {
            return ReferencedTextColorBinding(extension);
        }

        internal static BindingBase CreateLightThemeBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.IsLightTheme, nameof(MainViewModel.IsLightTheme));
        }

        internal static BindingBase CreateSecondReferencedTextColorBinding(BindingExtension extension) {
            return ReferencedTextColorBinding(extension);
        }

        /// <summary>
        /// Command bindings are read-only, because the view only fetches the command object and
        /// invokes it.
        /// </summary>
        internal static BindingBase CreateToggleThemeCommandBinding(BindingExtension extension) {
            return ViewModelBinding<IRelayCommand>(source => source.ToggleThemeCommand, nameof(MainViewModel.ToggleThemeCommand));
        }

        internal static BindingBase CreateHasPinBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.HasPin, nameof(MainViewModel.HasPin));
        }

        internal static BindingBase CreateThirdReferencedTextColorBinding(BindingExtension extension) {
            return ReferencedTextColorBinding(extension);
        }

        internal static BindingBase CreateLockCommandBinding(BindingExtension extension) {
            // The type argument matches the property's declared async command type, so the getter
            // needs no cast.
            return ViewModelBinding<IAsyncRelayCommand>(source => source.LockCommand, nameof(MainViewModel.LockCommand));
        }

        /// <summary>
        /// Passes a setter, so a two-way binding can write the open state from the view back into
        /// the view model.
        /// </summary>
        internal static BindingBase CreateSectionModalOpenBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(
                source => source.IsSectionModalOpen,
                nameof(MainViewModel.IsSectionModalOpen),
                (source, value) => source.IsSectionModalOpen = value);
        }

        /// <summary>
        /// Read-only flag: the view only shows or hides its guard element from this value.
        /// </summary>
        internal static BindingBase CreateDropdownGuardVisibleBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.IsDropdownGuardVisible, nameof(MainViewModel.IsDropdownGuardVisible));
        }

        internal static BindingBase CreateCloseDropdownsCommandBinding(BindingExtension extension) {
            return ViewModelBinding<IRelayCommand>(source => source.CloseDropdownsCommand, nameof(MainViewModel.CloseDropdownsCommand));
        }

        internal static BindingBase CreateCloseSidebarCommandBinding(BindingExtension extension) {
            return ViewModelBinding<IRelayCommand>(source => source.CloseSidebarCommand, nameof(MainViewModel.CloseSidebarCommand));
        }

        /// <summary>
        /// Writable like the section-modal flag, so the view can change the pinned state.
        /// </summary>
        internal static BindingBase CreateSidebarPinnedBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(
                source => source.IsSidebarPinned,
                nameof(MainViewModel.IsSidebarPinned),
                (source, value) => source.IsSidebarPinned = value);
        }

        internal static BindingBase CreateShowNavLabelsBinding(BindingExtension extension) {
            return ViewModelBinding<bool>(source => source.ShowNavLabels, nameof(MainViewModel.ShowNavLabels));
        }

        /// <summary>
        /// Identical to the first TextColor factory, with the Source taken from this extension.
        /// </summary>
        internal static BindingBase CreateFourthReferencedTextColorBinding(BindingExtension extension) {
            return ReferencedTextColorBinding(extension);
        }

        internal static BindingBase CreateToggleSidebarCollapsedCommandBinding(BindingExtension extension) {
            return ViewModelBinding<IRelayCommand>(source => source.ToggleSidebarCollapsedCommand, nameof(MainViewModel.ToggleSidebarCollapsedCommand));
        }

        /// <summary>
        /// Read-only command binding, like the other command factories.
        /// </summary>
        internal static BindingBase CreateTapSidebarBlankCommandBinding(BindingExtension extension) {
            return ViewModelBinding<IRelayCommand>(source => source.TapSidebarBlankCommand, nameof(MainViewModel.TapSidebarBlankCommand));
        }
    }
}
