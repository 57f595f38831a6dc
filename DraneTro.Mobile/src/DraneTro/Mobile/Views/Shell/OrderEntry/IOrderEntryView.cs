using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

/// <summary>The order entry shell view.</summary>
public interface IOrderEntryView : IBaseShellView;
