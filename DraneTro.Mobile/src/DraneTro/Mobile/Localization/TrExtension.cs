/*
 * Lets XAML give a translation key and get back a one-way binding whose text comes from the
 * localization service. Every binding points at the shared TrSource instance's Revision, and the
 * converter ignores that value and looks up the key passed as its parameter. When the language
 * changes, Revision is bumped on the main thread. The PropertyChanged notification then makes each
 * binding run the converter again.
 */
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.Localization;

/// <summary>
/// Key is the content property, so the key can be given positionally inside the markup.
/// </summary>
[ContentProperty(nameof(Key))]
[AcceptEmptyServiceProvider]
public class TrExtension : IMarkupExtension<BindingBase>
{
    public string Key { get; set; } = string.Empty;

    public BindingBase ProvideValue(IServiceProvider serviceProvider)
    {
        return new Binding(
            path: nameof(TrSource.Revision),
            mode: BindingMode.OneWay,
            converter: TrSource.Converter,
            converterParameter: Key,
            source: TrSource.Instance);
    }

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
    {
        return ProvideValue(serviceProvider);
    }
}

public sealed class TrSource : System.ComponentModel.INotifyPropertyChanged
{
    public static TrSource Instance { get; } = new();
    public static IValueConverter Converter { get; } = new KeyConverter();

    private static readonly System.ComponentModel.PropertyChangedEventArgs RevisionChanged = new(nameof(Revision));

    private ILocalizationService? _localization;

    internal ILocalizationService Localization
    {
        get
        {
            // The service is resolved on first use and subscribed to once; later reads reuse it.
            if (_localization is null)
            {
                _localization = DependencyResolver.GetService<ILocalizationService>();
                _localization.LanguageChanged += OnLanguageChanged;
            }

            return _localization;
        }
    }

    public int Revision { get; private set; }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    private sealed class KeyConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // A missing or non-string parameter yields an empty string.
            return parameter is string key ? Instance.Localization[key] : string.Empty;
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    private void OnLanguageChanged()
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // The new number itself is never shown; raising the change is what refreshes the
            // bindings.
            Revision++;
            PropertyChanged?.Invoke(this, RevisionChanged);
        });
    }
}
