/*
 * Builds compiled MAUI bindings that tie this view's controls to properties of the view model's
 * Config object, plus one binding for the text of a footer preview line. Each factory pairs a
 * getter with change handlers from ConfigHandlers. The getter falls back to null or false while
 * Config is null. Editable properties also get a setter that writes only when Config exists. The
 * handlers make the binding re-read its value when the view model replaces Config or when Config
 * raises a change for the named property. The converted variants reuse the same typed binding and
 * add the converter carried by the markup extension.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Contracts.Catalog;
using DraneTro.Core.ViewModels.Settings;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;
using System;
using System.Collections.ObjectModel;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
{
    /// <summary>
    /// The first handler watches the view model for "Config" being replaced, and the second watches
    /// the current Config for propertyName. That name must match the name raised in
    /// PropertyChanged, or the target keeps a stale value.
    /// </summary>
    private static Tuple<Func<RegisterConfigurationViewModel, object?>, string>[] ConfigHandlers(string propertyName)
    {
        return new[]
        {
            new Tuple<Func<RegisterConfigurationViewModel, object?>, string>(source => source, "Config"),
            new Tuple<Func<RegisterConfigurationViewModel, object?>, string>(source => source.Config, propertyName)
        };
    }

    internal static BindingBase CreateOverpayModifierBinding(BindingExtension extension)
    {
        // With no Config the value from the control is not stored anywhere, so an edit made before
        // Config is assigned has no effect.
        Action<RegisterConfigurationViewModel, ConfigOption<ModifierDto>> setter = (source, value) =>
        {
            var config = source.Config;
            if (config is not null)
            {
                config.SelectedOverpayModifier = value;
            }
        };
        // The true flag marks the read as successful, so when Config is null the target gets null
        // rather than the binding's FallbackValue.
        return new TypedBinding<RegisterConfigurationViewModel, ConfigOption<ModifierDto>>(
            source => (source.Config?.SelectedOverpayModifier, true),
            setter,
            ConfigHandlers("SelectedOverpayModifier"));
    }

    internal static BindingBase CreateHasNoOverpayModifiersBinding(BindingExtension extension)
    {
        // A null setter leaves the binding read-only, and a missing Config reads as false.
        return new TypedBinding<RegisterConfigurationViewModel, bool>(
            source => (source.Config?.HasNoOverpayModifiers ?? false, true),
            null,
            ConfigHandlers("HasNoOverpayModifiers"));
    }

    internal static BindingBase CreateNipRowVisibleBinding(BindingExtension extension)
    {
        return new TypedBinding<RegisterConfigurationViewModel, bool>(
            source => (source.Config?.IsNipRowVisible ?? false, true),
            null,
            ConfigHandlers("IsNipRowVisible"));
    }

    internal static BindingBase CreateNipEnabledBinding(BindingExtension extension)
    {
        // The setter writes IsNipEnabled only when Config exists, which lets a toggle bind two-way
        // without a null check in the view model.
        Action<RegisterConfigurationViewModel, bool> setter = (source, value) =>
        {
            var config = source.Config;
            if (config is not null)
            {
                config.IsNipEnabled = value;
            }
        };
        return new TypedBinding<RegisterConfigurationViewModel, bool>(
            source => (source.Config?.IsNipEnabled ?? false, true),
            setter,
            ConfigHandlers("IsNipEnabled"));
    }

    internal static BindingBase CreatePaymentMethodsLabelBinding(BindingExtension extension)
    {
        return new TypedBinding<RegisterConfigurationViewModel, string>(
            source => (source.Config?.EnabledPaymentMethodsLabel, true),
            null,
            ConfigHandlers("EnabledPaymentMethodsLabel"));
    }

    internal static BindingBase CreateOpenPaymentMethodsCommandBinding(BindingExtension extension)
    {
        return new TypedBinding<RegisterConfigurationViewModel, IRelayCommand>(
            source => (source.Config?.OpenPaymentMethodsCommand, true),
            null,
            ConfigHandlers("OpenPaymentMethodsCommand"));
    }

    /// <summary>
    /// Same binding as the converted variant but without a converter, for places that use
    /// ChecksError as a plain string.
    /// </summary>
    internal static BindingBase CreateChecksErrorBinding(BindingExtension extension)
    {
        return CreateChecksErrorTypedBinding();
    }

    internal static BindingBase CreateChecksErrorConvertedBinding(BindingExtension extension)
    {
        // The converter is assigned after construction, so this variant reads, writes and
        // refreshes exactly like the unconverted one.
        var binding = CreateChecksErrorTypedBinding();
        binding.Converter = extension.Converter;
        return binding;
    }

    /// <summary>
    /// Both ChecksError factories share this method, so their getter, setter and handlers cannot
    /// drift apart.
    /// </summary>
    private static TypedBinding<RegisterConfigurationViewModel, string> CreateChecksErrorTypedBinding()
    {
        Action<RegisterConfigurationViewModel, string> setter = (source, value) =>
        {
            var config = source.Config;
            if (config is not null)
            {
                config.ChecksError = value;
            }
        };
        return new TypedBinding<RegisterConfigurationViewModel, string>(
            source => (source.Config?.ChecksError, true),
            setter,
            ConfigHandlers("ChecksError"));
    }

    internal static BindingBase CreateFooterBlocksSummaryBinding(BindingExtension extension)
    {
        return new TypedBinding<RegisterConfigurationViewModel, string>(
            source => (source.Config?.FooterBlocksSummary, true),
            null,
            ConfigHandlers("FooterBlocksSummary"));
    }

    /// <summary>
    /// Same as CreateHasFooterBlocksBinding but passes the bool through the extension's converter,
    /// for example to invert it or turn it into another type.
    /// </summary>
    internal static BindingBase CreateHasFooterBlocksConvertedBinding(BindingExtension extension)
    {
        var binding = CreateHasFooterBlocksTypedBinding();
        binding.Converter = extension.Converter;
        return binding;
    }

    internal static BindingBase CreateHasFooterBlocksBinding(BindingExtension extension)
    {
        return CreateHasFooterBlocksTypedBinding();
    }

    private static TypedBinding<RegisterConfigurationViewModel, bool> CreateHasFooterBlocksTypedBinding()
    {
        return new TypedBinding<RegisterConfigurationViewModel, bool>(
            source => (source.Config?.HasFooterBlocks ?? false, true),
            null,
            ConfigHandlers("HasFooterBlocks"));
    }

    internal static BindingBase CreateFooterPreviewBinding(BindingExtension extension)
    {
        // The collection instance itself is bound, so adding or removing lines is picked up
        // through the collection's own notifications; this binding re-reads only when Config or
        // FooterPreview is replaced.
        return new TypedBinding<RegisterConfigurationViewModel, ObservableCollection<FooterPreviewLine>>(
            source => (source.Config?.FooterPreview, true),
            null,
            ConfigHandlers("FooterPreview"));
    }

    internal static BindingBase CreateFooterLineTextBinding(BindingExtension extension)
    {
        // The source here is a single FooterPreviewLine rather than the view model, as in an item
        // template, so the one handler watches only that line's Text.
        return new TypedBinding<FooterPreviewLine, string>(
            source => (source.Text, true),
            null,
            new[]
            {
                new Tuple<Func<FooterPreviewLine, object?>, string>(source => source, "Text")
            });
    }
}
