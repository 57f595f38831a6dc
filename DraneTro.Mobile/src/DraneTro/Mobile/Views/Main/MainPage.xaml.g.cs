#pragma warning disable CS0105
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
#pragma warning restore CS0105

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : global::DraneTro.Mobile.Views.Base.BasePage<global::DraneTro.Mobile.ViewModels.Main.MainViewModel>, IMainPage, global::DraneTro.Mobile.Views.Base.IBasePage, global::System.IDisposable, global::DraneTro.Mobile.Views.Base.IShellHost, global::DraneTro.Mobile.Services.Gestures.IHorizontalSwipeTarget
{
    #region Bindings

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bok(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.IsWorkspaceActive, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "IsWorkspaceActive");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bol(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bom(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.ShowNavLabels, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "ShowNavLabels");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bon(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase boo(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand? Value, bool HasValue)> get = static (source) => ((global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?)source.NavigateCommand, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "NavigateCommand");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bop(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.IsWorkspaceActive, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "IsWorkspaceActive");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase boq(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.IsWorkspaceActive, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "IsWorkspaceActive");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bor(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.IsRegisterGroupActive, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "IsRegisterGroupActive");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bos(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bot(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.ShowNavLabels, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "ShowNavLabels");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bou(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bov(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.ShowNavLabels, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "ShowNavLabels");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bow(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase boy(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (global::CommunityToolkit.Mvvm.Input.IRelayCommand? Value, bool HasValue)> get = static (source) => ((global::CommunityToolkit.Mvvm.Input.IRelayCommand?)source.OpenRegisterMenuCommand, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "OpenRegisterMenuCommand");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand?>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase boz(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.CanSeeKds, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "CanSeeKds");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bpa(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.IsKdsActive, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "IsKdsActive");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bpb(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bpc(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (bool Value, bool HasValue)> get = static (source) => (source.ShowNavLabels, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "ShowNavLabels");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, bool>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bpd(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        var binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::Microsoft.Maui.Controls.Button, global::Microsoft.Maui.Graphics.Color>(
            static (source) => (source.TextColor, true),
            static (source, value) => source.TextColor = value,
            new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>[] {
                new Tuple<Func<global::Microsoft.Maui.Controls.Button, object?>, string>(static (source) => source, "TextColor")
            });
        binding.Source = extension?.Source;
        return binding;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
    internal static global::Microsoft.Maui.Controls.BindingBase bpe(global::Microsoft.Maui.Controls.Xaml.BindingExtension? extension)
    {
        Action<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>? update = null;
        Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, (global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand? Value, bool HasValue)> get = static (source) => ((global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?)source.NavigateCommand, true);
        var member0 = new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>(static (source) => source, "NavigateCommand");
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand?>(
            get, update,
            new Tuple<Func<global::DraneTro.Mobile.ViewModels.Main.MainViewModel, object?>, string>[] { member0 });
    }
    #endregion
}
