using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// One order-entry cart line (<see cref="ICheckRow"/>), built on
/// ObservableObject with source-generated [ObservableProperty]/[RelayCommand]
/// members. A line comes from a catalog item, a modifier pick or flat stored
/// values; its actions delegate to the parent OrderEntryViewModel.
/// </summary>
public partial class OrderCheckLine : ObservableObject, IOrderLine, IReceiptLine, ICheckRow
{
    private readonly OrderEntryViewModel _parent;
    private readonly OfferItemDto? _item;
    private readonly OfferItemVariantDto? _variant;
    private readonly IReadOnlyList<CheckLineModifier> _modifiers;
    private readonly decimal? _manualPrice;
    private readonly OrderCheckLine.ModifierLineInfo? _modLine;
    private readonly OrderCheckLine.FlatLineInfo? _flat;

    private sealed record ModifierLineInfo(
        Guid ModifierId,
        string Name,
        decimal Value,
        bool IsPercent,
        bool ExcludeFromKitchen,
        bool IsDiscountable);

    private sealed record FlatLineInfo(
        Guid LineId,
        Guid ItemId,
        string Name,
        decimal BasePrice,
        decimal UnitPrice,
        int Quantity,
        decimal? TaxRate,
        Guid? TaxId,
        Guid? VariantId,
        string? VariantName,
        bool IsModifierLine,
        bool IsPercent,
        bool IsDiscountable,
        bool ExcludeFromKitchen,
        bool IsPostponed,
        DateTime? ReadyByTime,
        string? Note,
        string? CategoryName,
        Guid? CategoryId,
        Guid? SubcategoryId,
        long Attributes,
        IReadOnlyList<IOrderLineModifier> Modifiers,
        IReadOnlyList<OrderItemComponentSnapshot>? Components);

    public Guid LineId { get; }

    /// <summary>Cart quantity; line total recalculates on change.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LineTotal))]
    private int _quantity = 1;

    // ====================================================================
    // Constructors
    // ====================================================================

    public OrderCheckLine(
        OfferItemDto item,
        OrderEntryViewModel parent,
        OfferItemVariantDto? variant = null,
        IReadOnlyList<CheckLineModifier>? modifiers = null,
        decimal? manualPrice = null,
        Guid? lineId = null)
    {
        _item = item;
        _parent = parent;
        _variant = variant;
        _modifiers = modifiers ?? [];
        _manualPrice = manualPrice;
        LineId = lineId ?? Guid.NewGuid();
    }

    /// <summary>
    /// A modifier pick has no item, variant or modifiers; every member reading the item checks the
    /// modifier line first.
    /// </summary>
    private OrderCheckLine(OrderEntryViewModel parent, ModifierLineInfo modLine)
    {
        _parent = parent;
        _modLine = modLine;
        _modifiers = [];
        LineId = Guid.NewGuid();
    }

    private OrderCheckLine(OrderEntryViewModel parent, FlatLineInfo flat,
        OfferItemDto? item = null)
    {
        _parent = parent;
        _flat = flat;
        _item = item;
        // A manual price is restored from the stored base price only for a non-modifier line whose
        // item needs one, so BasePrice and ManualPrice agree when the line is rebuilt.
        _manualPrice = item != null && !flat.IsModifierLine
                       && OrderEntryViewModel.NeedsManualPrice(item)
            ? flat.BasePrice
            : null;
        _modifiers = [];
        // Fields are set directly so rebuilding from stored values raises no change events and
        // does not mark the draft changed.
        _quantity = flat.Quantity;
        _note = flat.Note;
        _isPostponed = flat.IsPostponed;
        LineId = flat.LineId;
    }

    public static OrderCheckLine ForModifier(OrderEntryViewModel parent, ModifierDto modifier)
        => new(parent, new(modifier.Id, modifier.Name, modifier.Price,
            modifier.IsPercent, modifier.ExcludeFromKitchen, modifier.IsDiscountable));

    public static OrderCheckLine FromValues(
        OrderEntryViewModel parent,
        Guid itemId, string name,
        decimal basePrice, decimal unitPrice, int quantity,
        decimal? taxRate = null, Guid? taxId = null,
        Guid? variantId = null, string? variantName = null,
        bool isModifierLine = false, bool isPercent = false, bool isDiscountable = false,
        bool excludeFromKitchen = false, bool isPostponed = false,
        DateTime? readyByTime = null, string? note = null, string? categoryName = null,
        Guid? categoryId = null, Guid? subcategoryId = null, long attributes = 0,
        IReadOnlyList<IOrderLineModifier>? modifiers = null,
        IReadOnlyList<OrderItemComponentSnapshot>? components = null,
        Guid? lineId = null, OfferItemDto? item = null)
        => new(parent, new(lineId ?? Guid.NewGuid(), itemId, name, basePrice, unitPrice,
            quantity, taxRate, taxId, variantId, variantName,
            isModifierLine, isPercent, isDiscountable, excludeFromKitchen, isPostponed,
            readyByTime, note, categoryName, categoryId, subcategoryId, attributes,
            modifiers ?? [], components), item);

    /// <summary>The line's item id — the modifier id for a modifier pick.</summary>
    public Guid ItemId
        => _flat?.ItemId ?? _modLine?.ModifierId ?? _item!.Id;

    public string Name
        => _flat?.Name ?? _modLine?.Name
           ?? (_variant != null ? _item!.Name + " — " + _variant.Name : _item!.Name);

    /// <summary>
    /// Precedence is modifier value, then manual price, then variant price, then item price; the
    /// null-forgiving item access holds because the public constructor takes a non-null item and
    /// the other paths return earlier.
    /// </summary>
    private decimal RawPrice
        => _modLine?.Value ?? _manualPrice ?? _variant?.Price ?? _item!.Price;

    /// <summary>
    /// Unit price. A flat line returns its stored price and a modifier pick
    /// its raw value. An item line adds its modifiers to its own price — a
    /// percent modifier as that share of the item's price — and never goes
    /// below zero.
    /// </summary>
    public decimal UnitPrice
    {
        get
        {
            // A flat line returns its stored unit price as is, with no modifier sum and no floor
            // at zero.
            if (_flat is { } f) return f.UnitPrice;
            if (_modLine != null) return RawPrice;

            // A percent modifier scales the raw price, not the running sum: raw 10.00 with +20%
            // and +1.50 gives 10.00 + 2.00 + 1.50 = 13.50.
            decimal basePrice = RawPrice
                + _modifiers.Sum(m => m.IsPercent
                    ? RawPrice * (m.PriceAdjustment / 100m)
                    : m.PriceAdjustment);
            // No negative item line totals.
            return basePrice < 0m ? 0m : basePrice;
        }
    }

    public decimal LineTotal => UnitPrice * Quantity;

    /// <summary>
    /// LineTotal is derived from Quantity/UnitPrice; raised manually when the
    /// price changes outside the quantity setter.
    /// </summary>
    internal void NotifyPriceChanged() => OnPropertyChanged(nameof(LineTotal));

    /// <summary>
    /// The modifier names joined as "Name1, Name2", or null when there are no
    /// picks.
    /// </summary>
    public string? ModifierSummary =>
        OrderModifiers.Count > 0
            ? string.Join(", ", OrderModifiers.Select(m => m.Name))
            : null;

    /// <summary>True if this line carries modifier picks.</summary>
    public bool HasModifiers => OrderModifiers.Count > 0;

    /// <summary>
    /// Each component becomes "itemId:quantity:mods" with its modifier names sorted ordinally,
    /// joined by "|"; no components gives an empty signature, so plain lines of the same item and
    /// variant share a key.
    /// </summary>
    private static string ComponentSig(IReadOnlyList<OrderItemComponentSnapshot>? c) =>
        c is { Count: > 0 }
            ? string.Join("|", c.Select(x => $"{x.OfferItemId}:{x.Quantity}:{string.Join(",", (x.Modifiers ?? System.Array.Empty<string>()).OrderBy(m => m, System.StringComparer.Ordinal))}"))
            : string.Empty;

    /// <summary>
    /// A modifier line gets a fresh Guid in its key on every read, so two modifier lines never
    /// share a key and never merge; an item line's key is item, variant, component signature and
    /// sorted modifier ids, so pick order does not matter.
    /// </summary>
    public string MergeKey
        => IsModifierLine ? $"MOD|{ItemId}|{Guid.NewGuid()}"
            : $"{ItemId}|{VariantId}|{ComponentSig(Components)}|{string.Join(",", OrderModifiers.Select(m => m.ModifierId).OrderBy(x => x))}";

    public decimal Price => UnitPrice;
    /// <summary>
    /// Tax, category, subcategory and attributes come from the item only for an item line; a
    /// modifier pick has none.
    /// </summary>
    public decimal? TaxRate => _flat is { } f ? f.TaxRate : _modLine == null ? _item!.Tax?.Value : null;
    public bool IsModifierLine => _flat?.IsModifierLine ?? _modLine != null;
    public bool IsPercent => _flat?.IsPercent ?? _modLine?.IsPercent ?? false;
    public decimal BasePrice => _flat?.BasePrice ?? RawPrice;
    public IReadOnlyList<OrderItemComponentSnapshot>? Components => _flat?.Components;
    public long Attributes => _flat?.Attributes ?? (_modLine == null ? _item!.Attributes : 0);
    public Guid? CategoryId => _flat is null ? (_modLine == null ? _item!.CategoryId : null) : _flat.CategoryId;
    public Guid? SubcategoryId => _flat is null ? (_modLine == null ? _item!.SubcategoryId : null) : _flat.SubcategoryId;
    /// <summary>
    /// A flat line counts as a discountable modifier only when it is both a modifier line and
    /// discountable.
    /// </summary>
    public bool IsDiscountableModifier
        => _flat is not null ? _flat.IsModifierLine && _flat.IsDiscountable : (_modLine?.IsDiscountable ?? false);

    public Guid? VariantId => _flat == null ? _variant?.Id : _flat.VariantId;
    public string? VariantName => _flat == null ? _variant?.Name : _flat.VariantName;

    public bool HasNote => !string.IsNullOrWhiteSpace(Note);

    /// <summary>
    /// Free-text kitchen note. A change also raises HasNote and marks the
    /// draft changed (OnNoteChanged below).
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasNote))]
    private string? _note;

    /// <summary>
    /// Every note edit marks the parent draft changed, including clearing it.
    /// </summary>
    partial void OnNoteChanged(string? value) => _parent.NotifyDraftChanged();

    [RelayCommand]
    private void EditNote() => _parent.OpenNoteEditor(this);

    /// <summary>
    /// A postponed line. A change also raises CanPostpone and marks the
    /// draft changed (OnIsPostponedChanged below).
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanPostpone))]
    private bool _isPostponed;

    partial void OnIsPostponedChanged(bool value) => _parent.NotifyDraftChanged();

    [RelayCommand]
    private void TogglePostpone() => IsPostponed = !IsPostponed;

    /// <summary>
    /// Whether postponing is offered for this line; the parent decides.
    /// Re-raised by the parent via <see cref="NotifyCanPostpone"/>.
    /// </summary>
    public bool CanPostpone => _parent.CanPostponeLine(IsPostponed);

    /// <summary>
    /// CanPostpone depends on parent state, so the parent re-raises it when that state changes.
    /// </summary>
    internal void NotifyCanPostpone() => OnPropertyChanged(nameof(CanPostpone));

    /// <summary>The course this line belongs to, if any.</summary>
    [ObservableProperty]
    private int? _course;

    [RelayCommand]
    private void LongPress() => _parent.BeginReorder(LineId);

    public Guid RowId => LineId;
    public bool IsSeparator => false;

    [RelayCommand]
    private void Tap()
    {
        // While reordering, a tap picks this row; otherwise it only closes the action strip.
        if (_parent.IsReordering)
            _parent.TapRow(LineId);
        else
            ActionsOpen = false;
    }

    [RelayCommand]
    private void MoveUp() => _parent.MoveReorderTarget(-1);

    [RelayCommand]
    private void MoveDown() => _parent.MoveReorderTarget(1);

    public bool ExcludeFromKitchen => _flat?.ExcludeFromKitchen ?? _modLine?.ExcludeFromKitchen ?? false;
    public DateTime? ReadyByTime => _flat?.ReadyByTime;
    public Guid? TaxId => _flat is null ? (_modLine == null ? _item!.TaxId : null) : _flat.TaxId;
    public string? CategoryName => _flat?.CategoryName;

    /// <summary>
    /// An item line reports its picked modifiers; a flat line reports its stored ones.
    /// </summary>
    public IReadOnlyList<IOrderLineModifier> OrderModifiers => _flat == null ? (IReadOnlyList<IOrderLineModifier>)_modifiers : _flat.Modifiers;

    /// <summary>Stepper +: raises the quantity, then lets the parent warn if stock falls short.</summary>
    [RelayCommand]
    private void Increment()
    {
        // The basket is captured before the quantity rises so the parent can compare old and new
        // stock needs.
        var before = _parent.BasketNow();
        Quantity++;
        _parent.OnCartChanged();
        _parent.WarnIfShort(before);
    }

    /// <summary>Stepper -: decrements, or removes the line at quantity 1.</summary>
    [RelayCommand]
    private void Decrement()
    {
        // At quantity 1 the line is removed instead of dropping to zero, so a line's quantity
        // never goes below 1 through this command.
        if (Quantity > 1) { Quantity--; _parent.OnCartChanged(); return; }
        _parent.RemoveLine(this);
    }

    /// <summary>Removal request handed to the parent VM.</summary>
    [RelayCommand]
    private void Remove() => _parent.RequestRemoveLine(this);

    /// <summary>Swipe removal — no confirm step.</summary>
    [RelayCommand]
    private void SwipeRemove() => _parent.RemoveLine(this);

    [RelayCommand]
    private void OpenActions() => _parent.OpenLineActions(this);

    [RelayCommand]
    private void CloseActions() => ActionsOpen = false;

    /// <summary>
    /// The +/- stepper: hidden while the action strip is open, while the
    /// line is a reorder target, and on a percent modifier line.
    /// </summary>
    public bool ShowStepper => !ActionsOpen && !IsReorderTarget
        && (!IsModifierLine || !IsPercent);

    /// <summary>Set while this line is the reorder target; hides the stepper.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowStepper))]
    private bool _isReorderTarget;

    /// <summary>Marks a course divider before this line.</summary>
    [ObservableProperty]
    private bool _isBeforeCourse;

    /// <summary>Marks a course divider after this line.</summary>
    [ObservableProperty]
    private bool _isAfterCourse;

    /// <summary>Whether the row's action strip is open; hides the stepper.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowStepper))]
    private bool _actionsOpen;

    /// <summary>Whether swipe-to-delete is enabled for this row.</summary>
    [ObservableProperty]
    private bool _canSwipe = true;

    public OfferItemDto? Item => _item;
    public OfferItemVariantDto? Variant => _variant;
    public decimal? ManualPrice => _manualPrice;

    /// <summary>
    /// Modifiers can be managed only on an item line without attribute flag
    /// 512 and without components.
    /// </summary>
    public bool CanManageModifiers => !IsModifierLine && _item is not null
        && (_item!.Attributes & 512) == 0
        && !(Components is { Count: > 0 });

    /// <summary>Opens the parent's sheet for managing this line's modifiers.</summary>
    [RelayCommand(AllowConcurrentExecutions = true)]
    private Task ManageModifiers() => _parent.OpenManageModifiersAsync(this);
}
