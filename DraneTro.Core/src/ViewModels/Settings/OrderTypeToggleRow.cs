using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// One Order type row in the multi-select list. <see cref="IsOn"/> is the user's activation.
/// <see cref="IsLocked"/> comes from the owning setting
/// (<see cref="OrderTypesSettingViewModel.IsLocked"/>).
/// </summary>
public sealed class OrderTypeToggleRow : ObservableObject
{
	private readonly OrderType _type;
	private readonly string _label;
	private readonly OrderTypesSettingViewModel _setting;

	public OrderTypeToggleRow(OrderType type, string label, OrderTypesSettingViewModel setting)
	{
		_type = type;
		_label = label;
		_setting = setting;
	}

	public OrderType Type => _type;

	public string Label => _label;

	public bool IsOn
	{
		// State lives in the owning setting, not in the row, so every row reflects the setting's
		// current selection.
		get => _setting.IsChosen(_type);
		set
		{
			// Toggle flips rather than sets, so it is called only when the requested value
			// differs; a repeated set would otherwise undo itself.
			if (value != _setting.IsChosen(_type))
				_setting.Toggle(_type);
		}
	}

	public bool IsLocked => _setting.IsLocked(_type);

	public bool IsUnlocked => !IsLocked;

	public bool NeedsOnlineOrdering => _setting.NeedsOnlineOrdering(_type);

	/// <summary>Re-evaluates the dynamic rules for this row after any change.</summary>
	public void Refresh() => OnPropertyChanged(string.Empty);
}
