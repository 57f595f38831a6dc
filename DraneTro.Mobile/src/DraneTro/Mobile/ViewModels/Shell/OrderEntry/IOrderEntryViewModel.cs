using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.OrderEntry;

/// <summary>The order entry view model.</summary>
public interface IOrderEntryViewModel : IBaseShellViewModel;
