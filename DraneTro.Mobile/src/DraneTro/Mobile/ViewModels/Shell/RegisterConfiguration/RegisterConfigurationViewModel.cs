/*
 * Shows the shared orders-configuration model as a shell page. Loading subscribes to its change
 * events and then loads it. The page reports the model's dialog-open state as its own modal flag.
 * Disposing the page also disposes the model.
 */
using DraneTro.Core;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.Settings;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Shell.RegisterConfiguration;
using System.ComponentModel;

namespace DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;

public class RegisterConfigurationViewModel(IRegisterConfigurationView view, OrdersConfigurationViewModel config)
    : BaseShellViewModel(view), IRegisterConfigurationViewModel
{
    private OrdersConfigurationViewModel _config = config;
    public OrdersConfigurationViewModel Config => _config;

    private ILocalizationService Localization => DependencyResolver.GetService<ILocalizationService>();
    public override string HeaderTitle => Localization["nav.orders.configuration"];

    /// <summary>
    /// Read live from the model; bindings learn of changes only through OnConfigChanged.
    /// </summary>
    public override bool IsModalOpen => _config.IsAnyDialogOpen;

    public override async Task LoadDataAsync()
    {
        // Detaching first keeps repeated loads from attaching the handler twice.
        _config.PropertyChanged -= OnConfigChanged;
        _config.PropertyChanged += OnConfigChanged;
        await _config.LoadAsync();
    }

    private void OnConfigChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A null or empty property name means all properties changed, so the modal flag is raised
        // again in that case as well.
        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(OrdersConfigurationViewModel.IsAnyDialogOpen))
        {
            OnPropertyChanged(nameof(IsModalOpen));
        }
    }

    protected override void Dispose(bool disposing)
    {
        _config.PropertyChanged -= OnConfigChanged;
        // The configuration model is disposed here, not just detached, so it must not be used
        // after this page is gone.
        _config.Dispose();
        base.Dispose(disposing);
    }
}
