using Microsoft.Extensions.DependencyInjection;
using DraneTro.Api;
using DraneTro.Core.Constants;
using DraneTro.Mobile.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
}
