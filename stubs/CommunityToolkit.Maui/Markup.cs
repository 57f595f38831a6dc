// Stand-in for CommunityToolkit.Maui.Markup's fluent Bind (the toolkit is not served here).
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

public static class BindableObjectExtensions
{
    /// <summary>Binds <paramref name="property"/> to <paramref name="path"/> of the binding context and returns the object.</summary>
    public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty property, string path,
        BindingMode mode = BindingMode.Default, IValueConverter? converter = null) where TBindable : BindableObject
    {
        bindable.SetBinding(property, new Binding(path, mode, converter));
        return bindable;
    }
}
