using DraneTro.Mobile.Controls.SelectDropdown;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

// Небольшие типы данных Virtual Register: пункт меню фильтра, вариант
// фильтра по создателю заказа и строка сводки.

// Пункт списка, переключающий фильтр (checkbox-строка SelectDropdown).
// Состояние выбора и переключение отдаются вызывающей стороне.
public sealed class FilterOptionRow(
    string label, Func<bool> isSelected, Action toggle, bool closesList = false) : IToggleOption
{
    /// <summary>
    /// The delegates are read on every access, so IsSelected always reflects the caller's current
    /// filter state.
    /// </summary>
    private readonly Func<bool> _isSelected = isSelected;
    private readonly Action _toggle = toggle;

    public string Label { get; } = label;
    public bool IsSelected => _isSelected();

    // Выбор пункта закрывает список.
    public bool ClosesList { get; } = closesList;

    /// <summary>
    /// Toggle raises no change notification here; refreshing the row is left to the caller.
    /// </summary>
    public void Toggle() => _toggle();
}

// Вариант фильтра по создателю заказа: id и подпись.
public sealed record CreatorOption(Guid Id, string Label);

// Строка сводки: подпись и сумма.
public sealed record CheckSummaryLine(string Label, decimal Amount);
