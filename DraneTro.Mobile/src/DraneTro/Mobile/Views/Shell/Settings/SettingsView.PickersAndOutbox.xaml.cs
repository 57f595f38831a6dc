using Microsoft.Maui.Controls;
using DraneTro.Mobile.Services.Backend;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

/// <summary>
/// Code-behind for SettingsView. Thin — ViewModel owns all logic.
/// Inherits from BaseShellView&lt;SettingsViewModel&gt; for the ViewModel contract.
/// </summary>
public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsView"/> class.
    /// </summary>
    public SettingsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Picker listing the available themes, two-way bound to the selected theme.
    /// </summary>
    internal static Picker CreateThemePicker()
    {
        var picker = new Picker();
        // None of these bindings set a source, so they resolve against whatever BindingContext the
        // picker inherits from its parent.
        picker.SetBinding(Picker.ItemsSourceProperty, static (SettingsViewModel vm) => vm.ThemeOptions, BindingMode.OneWay);
        // TwoWay, so choosing an item writes back to SelectedThemeOption, and a change made in the
        // view model moves the picker.
        picker.SetBinding(Picker.SelectedItemProperty, static (SettingsViewModel vm) => vm.SelectedThemeOption, BindingMode.TwoWay);
        return picker;
    }

    /// <summary>
    /// Picker listing the available languages, two-way bound to the selected language.
    /// </summary>
    internal static Picker CreateLanguagePicker()
    {
        var picker = new Picker();
        picker.SetBinding(Picker.ItemsSourceProperty, static (SettingsViewModel vm) => vm.Languages, BindingMode.OneWay);
        // TwoWay, so a choice here sets SelectedLanguage directly.
        picker.SetBinding(Picker.SelectedItemProperty, static (SettingsViewModel vm) => vm.SelectedLanguage, BindingMode.TwoWay);
        return picker;
    }

    /// <summary>
    /// Notice shown only when the language choice applies to this device alone.
    /// </summary>
    internal static Label CreateLanguageLocalOnlyNotice()
    {
        var notice = new Label();
        notice.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.IsLanguageLocalOnly, BindingMode.OneWay);
        return notice;
    }

    /// <summary>
    /// Outbox section of the unsent-orders page: empty hint plus the list of queued orders.
    /// </summary>
    internal static View CreateOutboxSection()
    {
        var emptyHint = new Label();
        // The empty hint and the list use separate flags, so the view model must keep
        // IsOutboxEmpty and IsOutboxVisible consistent. Otherwise both or neither may appear.
        emptyHint.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.IsOutboxEmpty, BindingMode.OneWay);

        var orders = new CollectionView
        {
            ItemTemplate = new DataTemplate(CreateOutboxOrderRow)
        };
        orders.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.IsOutboxVisible, BindingMode.OneWay);
        orders.SetBinding(ItemsView.ItemsSourceProperty, static (SettingsViewModel vm) => vm.OutboxOrders, BindingMode.OneWay);

        var section = new VerticalStackLayout
        {
            Children = { emptyHint, orders }
        };
        // The whole section is hidden unless the unsent-orders page is showing, whatever the two
        // inner visibility flags say.
        section.SetBinding(VisualElement.IsVisibleProperty, static (SettingsViewModel vm) => vm.IsUnsentOrdersPage, BindingMode.OneWay);
        return section;
    }

    /// <summary>
    /// One row of the outbox list.
    /// </summary>
    private static object CreateOutboxOrderRow()
    {
        var localNumber = new Label();
        localNumber.SetBinding(Label.TextProperty, static (OutboxOrderRow row) => row.LocalNumber, BindingMode.OneWay);

        var createdAt = new Label();
        createdAt.SetBinding(Label.TextProperty, static (OutboxOrderRow row) => row.CreatedAtLocal, BindingMode.OneWay);

        var itemCount = new Label();
        itemCount.SetBinding(Label.TextProperty, static (OutboxOrderRow row) => row.ItemCount, BindingMode.OneWay);

        var pending = new Label();
        pending.SetBinding(VisualElement.IsVisibleProperty, static (OutboxOrderRow row) => row.IsPending, BindingMode.OneWay);

        var takenBy = new Label();
        // Visibility follows HasTaker alone, separately from the text bound on the next line.
        takenBy.SetBinding(VisualElement.IsVisibleProperty, static (OutboxOrderRow row) => row.HasTaker, BindingMode.OneWay);
        takenBy.SetBinding(Label.TextProperty, static (OutboxOrderRow row) => row.TakenByStaffId, BindingMode.OneWay);

        var error = new Label();
        error.SetBinding(Label.TextProperty, static (OutboxOrderRow row) => row.Error, BindingMode.OneWay);
        // Visibility follows HasError, not whether Error has text.
        error.SetBinding(VisualElement.IsVisibleProperty, static (OutboxOrderRow row) => row.HasError, BindingMode.OneWay);

        var rejected = new Label();
        rejected.SetBinding(VisualElement.IsVisibleProperty, static (OutboxOrderRow row) => row.IsRejected, BindingMode.OneWay);

        // The order of Children sets the top-to-bottom order of the row's fields.
        return new VerticalStackLayout
        {
            Children = { localNumber, createdAt, itemCount, pending, takenBy, error, rejected }
        };
    }
}
