/*
 * A MAUI content view whose layout is defined in XAML.
 */
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

public partial class CheckBodyView : ContentView
{
    public CheckBodyView()
    {
        // Builds the controls declared in the XAML.
        InitializeComponent();
    }
}
