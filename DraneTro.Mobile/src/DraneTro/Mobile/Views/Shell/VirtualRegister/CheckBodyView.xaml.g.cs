namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

/// <inheritdoc cref="global::Microsoft.Maui.Controls.ContentView" />
public partial class CheckBodyView : global::Microsoft.Maui.Controls.ContentView
{
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase um(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.HasDiscount, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "HasDiscount"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase un(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IRelayCommand> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.MarkReadyCommand, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IRelayCommand>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "MarkReadyCommand"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uo(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.CanMarkReady, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "CanMarkReady"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase up(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.DeliverCommand, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "DeliverCommand"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uq(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.CanDeliver, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "CanDeliver"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase ur(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.ResumeCommand, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "ResumeCommand"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase us(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.CanResume, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "CanResume"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase ut(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IRelayCommand> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.RemoveCommand, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, CommunityToolkit.Mvvm.Input.IRelayCommand>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "RemoveCommand"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uu(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.CanRemove, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "CanRemove"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uv(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string> set = (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source, string value) => source.Error = value;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (string, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.Error, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "Error"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uw(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string> set = (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source, string value) => source.Error = value;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, (string, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source)
            => (source.Error, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, string>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OrderItemRow source) => (global::System.Object)source,
                    "Error"
                ),
            })
        {
            Converter = extension.Converter,
        };
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase ux(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source)
            => (source.HasNoItems, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (global::System.Object)source,
                    "HasNoItems"
                ),
            })
        {
            Converter = extension.Converter,
        };
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uy(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, decimal> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, (decimal, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source)
            => (source.SubTotal, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, decimal>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (global::System.Object)source,
                    "SubTotal"
                ),
            })
        {
            Converter = extension.Converter,
        };
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase uz(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, bool> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, (bool, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source)
            => (source.HasCardDiscount, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, bool>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (global::System.Object)source,
                    "HasCardDiscount"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase va(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, decimal> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, (decimal, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source)
            => (source.CardDiscount, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, decimal>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (global::System.Object)source,
                    "CardDiscount"
                ),
            })
        {
            Converter = extension.Converter,
        };
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase vb(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, System.Collections.Generic.IReadOnlyList<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine>> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, (System.Collections.Generic.IReadOnlyList<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine>, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source)
            => (source.CouponLines, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, global::System.Collections.Generic.IReadOnlyList<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine>>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.OpenCheckRow source) => (global::System.Object)source,
                    "CouponLines"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase vc(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, string> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, (string, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine source)
            => (source.Label, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, string>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine source) => (global::System.Object)source,
                    "Label"
                ),
            });
    }
    /// <inheritdoc cref="BindingBase"/>
    internal static global::Microsoft.Maui.Controls.BindingBase vd(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        System.Action<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, decimal> set = null;
        System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, (decimal, bool)> getter = static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine source)
            => (source.Amount, true);
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, decimal>(
            getter,
            set,
            new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, object>, string>[]
            {
                new global::System.Tuple<System.Func<global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine, object>, string>(
                    static (global::DraneTro.Mobile.ViewModels.Shell.VirtualRegister.CheckSummaryLine source) => (global::System.Object)source,
                    "Amount"
                ),
            })
        {
            Converter = extension.Converter,
        };
    }
}
