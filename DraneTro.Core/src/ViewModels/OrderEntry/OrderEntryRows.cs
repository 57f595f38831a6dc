using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// A course divider in the check list. A null course is the plain divider (no
/// label); 1..5 are numbered courses. Swipe left to delete the divider.
///
/// It owns its observable state and delegates every mutation back to the parent
/// view-model. Template-bound flags (reorder target, swipe) are settable from outside.
/// </summary>
public sealed partial class CourseSeparatorRow : ObservableObject, ICheckRow {
    private readonly OrderEntryViewModel _parent;

    // Course tag: null = plain; 1..5 = numbered course.
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsEffective))]
    private int? _course;

    // Drag-reorder presentation (bound from XAML). Highlights the gap this row
    // marks while a separator drag is in progress.
    [ObservableProperty] private bool _isReorderTarget;

    /// <summary>
    /// Swiping is allowed by default; the template or parent can turn it off.
    /// </summary>
    [ObservableProperty] private bool _canSwipe = true;

    /// <summary>Whether the separator opens a course: only then does it carry a number.</summary>
    public bool IsEffective => Course is not null;

    /// <summary>Row identity.</summary>
    public Guid RowId { get; }

    /// <summary>
    /// Every separator row reports true here, which lets ICheckRow consumers tell dividers from
    /// items.
    /// </summary>
    public bool IsSeparator => true;

    /// <summary>
    /// RowId is the key for every parent call this row makes, so it must stay unique within the
    /// check.
    /// </summary>
    public CourseSeparatorRow(Guid id, OrderEntryViewModel parent) { _parent = parent; RowId = id; }

    /// <summary>Swipe-left delete on a committed separator.</summary>
    [RelayCommand]
    private void SwipeRemove() => _parent.RemoveCourseSeparator(RowId);

    /// <summary>Remove command.</summary>
    [RelayCommand]
    private void Remove() => _parent.RemovePickedCourseSeparator(RowId);

    /// <summary>Move-up command (accessible alternative to drag).</summary>
    [RelayCommand]
    private void MoveUp() => _parent.MoveReorderTarget(-1);

    /// <summary>Move-down command (accessible alternative to drag).</summary>
    [RelayCommand]
    private void MoveDown() => _parent.MoveReorderTarget(+1);

    // ---- gestures (tap + press-and-hold) ------

    /// <summary>Long-press starts a reorder drag for this separator.</summary>
    [RelayCommand]
    private void LongPress() => _parent.BeginReorder(RowId);

    /// <summary>Tap on the separator.</summary>
    [RelayCommand]
    private void Tap() => _parent.TapSeparator(RowId);
}

/// <summary>
/// One check tab in the tab strip. A tap activates the check; a tap on an
/// already-active tab opens the rename.
/// </summary>
public partial class CheckTabRow : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public Guid Id { get; }

    public CheckTabRow(Guid id, string name, OrderEntryViewModel parent) {
        Id = id;
        // The backing field is assigned directly so that construction raises no PropertyChanged
        // for Name.
        _name = name;
        _parent = parent;
    }

    [ObservableProperty] private string _name;

    /// <summary>
    /// Both derived button flags read this value, so both must be re-notified when it changes.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowRenameButton)), NotifyPropertyChangedFor(nameof(ShowDeleteButton))]
    private bool _isActive;

    /// <summary>
    /// Both derived button flags read this value, so both must be re-notified when it changes.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowRenameButton)), NotifyPropertyChangedFor(nameof(ShowDeleteButton))]
    private bool _canEdit = true;

    /// <summary>
    /// Only the delete button depends on this flag, so only it is re-notified.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowDeleteButton))]
    private bool _showDelete;

    public bool ShowRenameButton => IsActive && CanEdit;
    /// <summary>
    /// The delete button needs every condition the rename button needs, plus ShowDelete.
    /// </summary>
    public bool ShowDeleteButton => IsActive && CanEdit && ShowDelete;

    [RelayCommand] // tap: activate this check, or (if already active) open the rename
    private void Activate() {
        // When editing is off, a tap does nothing at all: it neither activates the tab nor opens
        // the rename.
        if (!CanEdit) return;
        // A second tap on the active tab does the same as the Rename command.
        if (IsActive) _parent.OpenTabRename(this);
        else _parent.SetActiveTab(this);
    }

    [RelayCommand]
    private void Rename() => _parent.OpenTabRename(this);

    [RelayCommand]
    private void Delete() {
        // Delete requests are ignored while the parent is submitting, so a tab can't be removed
        // mid-submit.
        if (_parent.IsSubmitting) return;
        _parent.RequestDeleteTab(this);
    }
}

/// <summary>One client result card; activating selects the client.</summary>
public sealed partial class ClientResultRow : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public DraneTro.Contracts.CRM.ClientListItemDto Client { get; }

    public ClientResultRow(DraneTro.Contracts.CRM.ClientListItemDto client, OrderEntryViewModel parent) { Client = client; _parent = parent; }

    public string DisplayName
        => DraneTro.Core.ViewModels.Crm.ClientPickerViewModel.DisplayNameOf(Client.FirstName, Client.LastName);

    /// <summary>
    /// An empty or whitespace-only phone gives null, which also turns HasPhone off. Other numbers
    /// are formatted for the organization's country on every read, and no change notification is
    /// raised for them.
    /// </summary>
    public string? Phone => string.IsNullOrWhiteSpace(Client.PrimaryPhone)
        ? null
        : DraneTro.Core.Formatting.PhoneInput.Format(Client.PrimaryPhone!, _parent.OrganizationCountryCode);

    public bool HasPhone => Phone != null;

    public string? Email => Client.Email;

    /// <summary>
    /// This tests for whitespace, but Email returns the raw value. A whitespace-only email is still
    /// exposed while HasEmail is false.
    /// </summary>
    public bool HasEmail => !string.IsNullOrWhiteSpace(Client.Email);

    [RelayCommand]
    private Task Select() => _parent.SelectClientAsync(Client);
}

/// <summary>One saved address option in the add-client address step. IsSelected drives the
/// selection highlight.</summary>
public sealed partial class ClientAddressRow : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public DraneTro.Contracts.CRM.ClientAddressDto Address { get; }

    public ClientAddressRow(DraneTro.Contracts.CRM.ClientAddressDto address, OrderEntryViewModel parent) { Address = address; _parent = parent; }

    public string Text => DraneTro.Core.ViewModels.Crm.ClientPickerViewModel.FormatAddress(Address);

    public string? Notes => Address.Notes;

    public bool HasNotes => !string.IsNullOrWhiteSpace(Address.Notes);

    [ObservableProperty] private bool _isSelected;

    /// <summary>
    /// The parent is told the address Id. IsSelected is not changed here, so the highlight follows
    /// whatever the parent sets.
    /// </summary>
    [RelayCommand]
    private void Select() => _parent.SelectClientAddress(Address.Id);
}

/// <summary>One card in the add-coupon catalog overlay; activating selects the card.</summary>
public sealed partial class DiscountCardRow : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public DraneTro.Contracts.Order.DiscountCardDto Card { get; }

    public DiscountCardRow(DraneTro.Contracts.Order.DiscountCardDto card, OrderEntryViewModel parent) { Card = card; _parent = parent; }

    public string Name => DraneTro.Core.ViewModels.PaymentViewModel.CardNameDisplay(Card);

    /// <summary>
    /// Missing name or phone parts are only trimmed at the ends. For example, a null last name with
    /// first name "Ann" and phone "555" gives "Ann  555", with two spaces kept in the middle.
    /// </summary>
    public string Owner => $"{Card.OwnerFirstName} {Card.OwnerLastName} {Card.OwnerPhone}".Trim();

    [RelayCommand] private void Select() => _parent.SelectCard(Card);
}

/// <summary>A removable coupon/voucher chip in the check panel.</summary>
public sealed partial class CouponChipRow : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public DraneTro.Contracts.Order.VoucherDto Coupon { get; }

    public CouponChipRow(DraneTro.Contracts.Order.VoucherDto coupon, OrderEntryViewModel parent) { Coupon = coupon; _parent = parent; }

    public string Code => Coupon.Code;
    public string Name => Coupon.Name;

    [RelayCommand] private void Remove() => _parent.RemoveCoupon(Coupon);
}

/// <summary>One current-applied modifier chip in the Manage overlay.</summary>
public sealed partial class ManageAppliedChip : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public DraneTro.Contracts.Catalog.ModifierDto Modifier { get; }
    public bool CanRemove { get; }

    public ManageAppliedChip(DraneTro.Contracts.Catalog.ModifierDto modifier, bool canRemove, OrderEntryViewModel parent) {
        Modifier = modifier; CanRemove = canRemove; _parent = parent;
    }

    public string Name => Modifier.Name;
    public decimal Price => Modifier.Price;
    public bool IsPercent => Modifier.IsPercent;
    /// <summary>
    /// A zero price hides the price; any other value, including a negative one, shows it.
    /// </summary>
    public bool HasPrice => Modifier.Price != 0m;

    /// <summary>Read-only (lock) chip: can't be removed.</summary>
    public bool IsLocked => !CanRemove;

    /// <summary>
    /// Removal is keyed by the modifier's Id, not by this chip instance.
    /// </summary>
    [RelayCommand]
    private void Remove() => _parent.RemoveManageModifier(Modifier.Id);
}

/// <summary>One group category button in the Manage overlay, opening that
/// group's modifier list.</summary>
public sealed partial class ManageGroupRow : ObservableObject {
    private readonly OrderEntryViewModel _parent;

    public DraneTro.Contracts.Catalog.ModifierGroupDto Group { get; }

    public ManageGroupRow(DraneTro.Contracts.Catalog.ModifierGroupDto group, OrderEntryViewModel parent) { Group = group; _parent = parent; }

    public string Name => Group.Name;

    /// <summary>Marks required groups.</summary>
    public bool IsRequired => Group.IsRequired;

    /// <summary>No Max or a Max other than 1: this group is a multi-select; only Max:1 groups
    /// are single-select.</summary>
    public bool IsMultiSelect => Group.MaxSelection != 1;

    /// <summary>Internal-usage group.</summary>
    public bool IsInternalUsage => Group.IsInternalUsage;

    /// <summary>
    /// The row itself is passed, so the parent receives the whole group and its flags.
    /// </summary>
    [RelayCommand] private void Open() => _parent.OpenManageGroupPicker(this);
}
