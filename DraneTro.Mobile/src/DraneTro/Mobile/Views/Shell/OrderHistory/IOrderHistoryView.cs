using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderHistory;

/// <summary>The order history shell view.</summary>
public interface IOrderHistoryView : IBaseShellView;
