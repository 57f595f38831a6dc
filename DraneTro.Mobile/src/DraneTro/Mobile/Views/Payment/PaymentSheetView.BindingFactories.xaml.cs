/*
 * Builds typed bindings for the payment sheet from static lambdas, so each property path is
 * checked by the compiler instead of being looked up by string name. Bindings given no source read
 * from the target's BindingContext: most expect a PaymentSheetViewModel, while the tile bindings
 * expect a PaymentTileRow. Each call returns a new binding object, so a caller requests one per
 * target.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using DraneTro.Mobile.ViewModels.Payment;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
    // Shared by every keypad key button.
    internal static BindingBase CreatePressKeyBinding() =>
        Binding.Create(static System.Windows.Input.ICommand (PaymentSheetViewModel vm) => vm.PressKeyCommand);

    internal static BindingBase CreateSideTilesBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.SideTiles);

    internal static BindingBase CreateHasGridTilesBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.HasGridTiles);

    internal static BindingBase CreateTileRowsBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.TileRows);

    /// <summary>
    /// This binding and the row bindings after it read from a PaymentTileRow context, not the view
    /// model, so they resolve only inside elements whose BindingContext is a row.
    /// </summary>
    internal static BindingBase CreateFirstTileBinding() =>
        Binding.Create(static (PaymentTileRow row) => row.First);

    internal static BindingBase CreateHasSecondTileBinding() =>
        Binding.Create(static (PaymentTileRow row) => row.HasSecond);

    internal static BindingBase CreateSecondTileBinding() =>
        Binding.Create(static (PaymentTileRow row) => row.Second);

    internal static BindingBase CreateHasThirdTileBinding() =>
        Binding.Create(static (PaymentTileRow row) => row.HasThird);

    internal static BindingBase CreateThirdTileBinding() =>
        Binding.Create(static (PaymentTileRow row) => row.Third);

    internal static BindingBase CreateShowSavedNipBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.ShowSavedNip);

    // Follows the text color of another label on the sheet.
    internal static BindingBase CreateLabelTextColorBinding(object source) =>
        Binding.Create(static (Label label) => label.TextColor, source: source);

    internal static BindingBase CreateNipDisplayBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.NipDisplay);

    internal static BindingBase CreateSavedNipIsErrorBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.SavedNipIsError);

    internal static BindingBase CreateSplitStartedBinding() =>
        Binding.Create(static (PaymentSheetViewModel vm) => vm.SplitStarted);

    /// <summary>
    /// The lambda's explicit ICommand return type makes the binding typed as ICommand rather than
    /// as the command's concrete type.
    /// </summary>
    internal static BindingBase CreateOpenSplitsBinding() =>
        Binding.Create(static System.Windows.Input.ICommand (PaymentSheetViewModel vm) => vm.OpenSplitsCommand);
}
