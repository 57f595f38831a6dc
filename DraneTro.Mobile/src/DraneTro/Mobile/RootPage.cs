/*
 * NavigationPage that only hands its start page to the base constructor.
 */
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile;

public class RootPage : NavigationPage {
    public RootPage(ContentPage page) : base(page) {}

}
