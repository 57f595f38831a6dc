/*
 * Lets the order entry view be created with no arguments, building only its XAML-declared content.
 */
using Microsoft.Extensions.Logging;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Diagnostics;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    public OrderEntryView()
    {
        // Creates the XAML-declared controls, so named elements are not set before this call.
        InitializeComponent();
    }
}
