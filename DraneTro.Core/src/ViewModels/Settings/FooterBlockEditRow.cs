/*
 * Models one editable footer block for the settings screen. Text, alignment and font size are
 * observable, and each enum also has computed IsX flags so a view can mark the selected option.
 * The row does not know its place in the list: the owner calls SetPosition to turn the move
 * commands on or off. The move and remove commands call back into the owner with this row.
 * FooterPreviewLine is an immutable record that carries the same alignment and size into the
 * preview.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Printer;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// One editable footer text block.
/// Each block sets its own <see cref="FooterBlockAlignment"/> and
/// <see cref="FooterBlockFontSize"/>.
/// The block does not hold the list: the Up/Down/Remove commands delegate back to the
/// owning <see cref="OrdersConfigurationViewModel"/>.
/// </summary>
public sealed partial class FooterBlockEditRow : ObservableObject
{
	private readonly OrdersConfigurationViewModel _owner;

	public FooterBlockEditRow(OrdersConfigurationViewModel owner)
	{
		_owner = owner;
		_text = string.Empty;
		// _fontSize is not assigned here, so it keeps the enum's default value.
		_alignment = FooterBlockAlignment.Center;
	}

	[ObservableProperty]
	private string _text;

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(IsLeft), nameof(IsCenter), nameof(IsRight))]
	private FooterBlockAlignment _alignment;

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(IsSmall), nameof(IsNormal), nameof(IsLarge))]
	private FooterBlockFontSize _fontSize;

	[ObservableProperty]
	[NotifyCanExecuteChangedFor(nameof(MoveUpCommand))]
	private bool _canMoveUp;

	[ObservableProperty]
	[NotifyCanExecuteChangedFor(nameof(MoveDownCommand))]
	private bool _canMoveDown;

	public bool IsLeft => Alignment == FooterBlockAlignment.Left;
	public bool IsCenter => Alignment == FooterBlockAlignment.Center;
	public bool IsRight => Alignment == FooterBlockAlignment.Right;

	public bool IsSmall => FontSize == FooterBlockFontSize.Small;
	public bool IsNormal => FontSize == FooterBlockFontSize.Normal;
	public bool IsLarge => FontSize == FooterBlockFontSize.Large;

	/// <summary>
	/// For a single-row list, first and last are both true, so both move commands are disabled.
	/// </summary>
	internal void SetPosition(bool first, bool last)
	{
		CanMoveUp = !first;
		CanMoveDown = !last;
	}

	[RelayCommand]
	private void AlignLeft() => Alignment = FooterBlockAlignment.Left;

	[RelayCommand]
	private void AlignCenter() => Alignment = FooterBlockAlignment.Center;

	[RelayCommand]
	private void AlignRight() => Alignment = FooterBlockAlignment.Right;

	[RelayCommand]
	private void SizeSmall() => FontSize = FooterBlockFontSize.Small;

	[RelayCommand]
	private void SizeNormal() => FontSize = FooterBlockFontSize.Normal;

	[RelayCommand]
	private void SizeLarge() => FontSize = FooterBlockFontSize.Large;

	[RelayCommand(CanExecute = nameof(CanMoveUp))]
	private void MoveUp() => _owner.MoveFooterBlock(this, -1);

	[RelayCommand(CanExecute = nameof(CanMoveDown))]
	private void MoveDown() => _owner.MoveFooterBlock(this, 1);

	[RelayCommand]
	private void Remove() => _owner.RemoveFooterBlock(this);
}

/// <summary>
/// One line of the footer preview, carrying the alignment and font size it prints with.
/// </summary>
public sealed record FooterPreviewLine(
	string Text,
	FooterBlockAlignment Alignment,
	FooterBlockFontSize FontSize)
{
	/// <summary>
	/// Only Large, Small, Left and Right have flags; Normal or Center is the case where both flags
	/// of its pair are false.
	/// </summary>
	public bool IsLarge => FontSize == FooterBlockFontSize.Large;
	public bool IsSmall => FontSize == FooterBlockFontSize.Small;
	public bool IsLeft => Alignment == FooterBlockAlignment.Left;
	public bool IsRight => Alignment == FooterBlockAlignment.Right;
}
