using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.OrderHistory;

/// <summary>The order history view model.</summary>
public interface IOrderHistoryViewModel : IBaseShellViewModel;
