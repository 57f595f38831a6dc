using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Editor de un plan de aprovisionamiento.</summary>
/// <remarks>
/// El servidor no guarda nada hasta que se pulsa Guardar. Por eso este VM trabaja con un
/// <b>borrador local</b> (<see cref="Lines"/>) que se vuelca al plan al guardar, y el cálculo
/// se pide a la API sobre ese borrador.
/// </remarks>
public partial class SupplyPlanEditorViewModel(
		SupplyPlanService plans,
		OfferItemService offerItems,
		ModifierService modifiers,
		StockService stock,
		ReportService reports,
		IProfileService profile) : ObservableObject
{
	private readonly SupplyPlanService _plans = plans;
	private readonly OfferItemService _offerItems = offerItems;
	private readonly ModifierService _modifiers = modifiers;
	private readonly StockService _stock = stock;
	private readonly ReportService _reports = reports;
	private readonly IProfileService _profile = profile;

	private CancellationTokenSource? _refreshCts;
	private int _refreshSequence;

	[ObservableProperty] public partial bool IsLoading { get; set; } = true;
	[ObservableProperty] public partial bool IsBusy { get; set; }
	[ObservableProperty] public partial bool IsCalculating { get; set; }
	[ObservableProperty] public partial string? Error { get; set; }
	[ObservableProperty] public partial string? ActionError { get; set; }

	[ObservableProperty] public partial Guid PlanId { get; set; }
	[ObservableProperty] public partial string Name { get; set; } = string.Empty;
	[ObservableProperty] public partial DateOnly TargetFrom { get; set; } = DateOnly.FromDateTime(DateTime.Today);
	[ObservableProperty] public partial DateOnly TargetTo { get; set; } = DateOnly.FromDateTime(DateTime.Today);
	[ObservableProperty] public partial string? Notes { get; set; }
	[ObservableProperty] public partial bool RespectMinStock { get; set; }
	[ObservableProperty] public partial Guid? InvoicedDocumentId { get; set; }
	[ObservableProperty] public partial string? InvoiceNumber { get; set; }

	/// <summary>Partidas del borrador local, que es lo que se calcula y se guarda.</summary>
	[ObservableProperty] public partial List<PlanLineDraft> Lines { get; set; } = [];

	/// <summary>Resultado del cálculo sobre el borrador local, precios ya incluidos.</summary>
	[ObservableProperty] public partial SupplyPlanResultDto? Result { get; set; }

	/// <summary>Hay cambios en el borrador que no se han guardado en el plan.</summary>
	[ObservableProperty] public partial bool IsDirty { get; set; }

	/// <summary>Lo que se puede programar, sacado del catálogo.</summary>
	[ObservableProperty] public partial List<PlanTarget> Targets { get; set; } = [];

	[ObservableProperty] public partial bool IsCatalogLoaded { get; set; } = true;

	[ObservableProperty] public partial DateOnly HistoryFrom { get; set; } = DateOnly.FromDateTime(DateTime.Today.AddDays(-28));
	[ObservableProperty] public partial DateOnly HistoryTo { get; set; } = DateOnly.FromDateTime(DateTime.Today.AddDays(-1));
	[ObservableProperty] public partial bool MatchWeekday { get; set; } = true;
	[ObservableProperty] public partial decimal ScalePercent { get; set; } = 100m;
	[ObservableProperty] public partial bool IsForecasting { get; set; }

	/// <summary>Partidas de la previsión que se quedaron fuera por no existir ya el producto.</summary>
	[ObservableProperty] public partial int DroppedFromForecast { get; set; }

	public bool IsLoggedIn => _profile.IsLoggedIn;

	/// <summary>
	/// Manage permission implies view permission.
	/// </summary>
	public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;

	/// <remarks>Replantear el plan no depende del permiso de inventario.</remarks>
	public bool CanManage => _profile.HasPermission(Permission.ManageSupplyPlanning);

	public bool HasLines => Lines.Count > 0;

	public bool CanSave =>
		CanManage
		&& !IsBusy
		&& !string.IsNullOrWhiteSpace(Name)
		&& Lines.All(l => l.IsValid);

	public List<SupplyPlanRequirementDto> ToBuy => Result is { } r
		? r.Requirements.Where(x => x.ToBuy > 0).ToList()
		: [];

	/// <summary>Las compras agrupadas por proveedor: una lista de OC por grupo.</summary>
	public List<SupplierGroup> Groups =>
		ToBuy
			.GroupBy(r => (r.DefaultSupplierId, r.DefaultSupplierName))
			.Select(g => new SupplierGroup(g.Key.DefaultSupplierId, g.Key.DefaultSupplierName, [.. g]))
			.OrderBy(g => g.SupplierId is null)
			.ThenBy(g => g.SupplierName, StringComparer.CurrentCultureIgnoreCase)
			.ToList();

	public decimal? EstimatedTotal => Result?.EstimatedTotal;

	public bool IsTotalPartial => Result?.IsTotalPartial ?? false;

	/// <summary>Productos que no consumen nada.</summary>
	/// <remarks>
	/// Un producto sin receta no consume nada, así que programar su fabricación no genera compras.
	/// </remarks>
	public IReadOnlyList<string> TargetsWithoutIngredients => Result?.TargetsWithoutIngredients ?? [];

	/// <remarks>
	/// Se compara por nombre contra la lista del servidor, que es exactamente como viene
	/// identificada la línea en la lista a construir.
	/// </remarks>
	public bool DrawsNothing(PlanLineDraft line) => TargetsWithoutIngredients.Contains(line.Name)
		|| (!string.IsNullOrEmpty(line.StoredName) && TargetsWithoutIngredients.Contains(line.StoredName));

	public bool IsFirstCalculation => IsCalculating && Result is null;
	public bool IsPlanEmpty => !IsLoading && Lines.Count == 0;
	public bool IsNothingToBuy => !IsLoading && !IsCalculating && Lines.Count > 0 && ToBuy.Count == 0;

	partial void OnIsLoadingChanged(bool value)
	{
		OnPropertyChanged(nameof(IsPlanEmpty));
		OnPropertyChanged(nameof(IsNothingToBuy));
	}

	partial void OnIsBusyChanged(bool value) => NotifySaveDependents();

	partial void OnIsCalculatingChanged(bool value)
	{
		OnPropertyChanged(nameof(IsFirstCalculation));
		OnPropertyChanged(nameof(IsNothingToBuy));
	}

	partial void OnNameChanged(string value)
	{
		IsDirty = true;
		NotifySaveDependents();
	}

	partial void OnTargetFromChanged(DateOnly value) => IsDirty = true;

	partial void OnTargetToChanged(DateOnly value) => IsDirty = true;

	partial void OnLinesChanged(List<PlanLineDraft> value) => NotifyLineDependents();

	partial void OnResultChanged(SupplyPlanResultDto? value) => NotifyResultDependents();

	private void NotifyLineDependents()
	{
		OnPropertyChanged(nameof(HasLines));
		OnPropertyChanged(nameof(IsPlanEmpty));
		OnPropertyChanged(nameof(IsNothingToBuy));
		NotifySaveDependents();
	}

	private void NotifyResultDependents()
	{
		OnPropertyChanged(nameof(IsFirstCalculation));
		OnPropertyChanged(nameof(ToBuy));
		OnPropertyChanged(nameof(Groups));
		OnPropertyChanged(nameof(EstimatedTotal));
		OnPropertyChanged(nameof(IsTotalPartial));
		OnPropertyChanged(nameof(TargetsWithoutIngredients));
		OnPropertyChanged(nameof(IsNothingToBuy));
	}

	private void NotifySaveDependents() => OnPropertyChanged(nameof(CanSave));

	/// <summary>
	/// Carga el plan y el catálogo. Tres llamadas en paralelo: el plan, los productos y los
	/// modificadores de los que sale el selector. Si el catálogo no se carga, el plan se
	/// muestra igualmente, pero no se puede generar desde el historial.
	/// </summary>
	public async Task LoadAsync(Guid id)
	{
		IsLoading = true;
		Error = null;
		PlanId = id;

		var planTask = _plans.GetByIdAsync(id);
		var itemsTask = _offerItems.GetAllAsync(true);
		var modifiersTask = _modifiers.GetAllAsync();
		// Awaiting all three first means the .Result reads below never block.
		await Task.WhenAll(planTask, itemsTask, modifiersTask);

		var result = planTask.Result;
		// A missing plan stops loading here, leaving the catalog unused and the previous lines
		// untouched.
		if (!result.IsSuccess || result.Data is null)
		{
			Error = result.ErrorMessage;
			IsLoading = false;
			return;
		}

		// A failed catalog call still leads to BuildTargets with null data, which gives empty
		// Targets. Line names then fall back to the stored names.
		IsCatalogLoaded = itemsTask.Result.IsSuccess && modifiersTask.Result.IsSuccess;
		// Targets must be built before Apply, because Apply resolves current names through NameOf,
		// which searches Targets.
		BuildTargets(itemsTask.Result.Data, modifiersTask.Result.Data);
		Apply(result.Data);
		IsLoading = false;
	}

	private void Apply(SupplyPlanDto plan)
	{
		Name = plan.Name;
		TargetFrom = plan.TargetFrom;
		TargetTo = plan.TargetTo;
		Notes = plan.Notes;
		RespectMinStock = plan.RespectMinStock;
		InvoicedDocumentId = plan.InvoicedDocumentId;
		InvoiceNumber = plan.InvoiceNumber;
		// Assigning Name, TargetFrom and TargetTo above fires their change handlers, which set
		// IsDirty. That is why IsDirty is reset last in this method.
		Lines = [.. plan.Lines.Select(l => new PlanLineDraft
		{
			TargetType = l.TargetType,
			TargetId = l.TargetId,
			// El nombre actual si el producto sigue existiendo; el guardado si se ha ido.
			Name = NameOf(l.TargetType, l.TargetId) ?? l.TargetName,
			StoredName = l.TargetName,
			Quantity = l.Quantity,
			ComponentOfferItemIds = [.. l.ComponentOfferItemIds],
		})];
		Result = plan.Result;
		// This must stay after every property assignment, or a freshly loaded or saved plan would
		// show as having unsaved changes.
		IsDirty = false;
	}

	/// <summary>
	/// Los productos que se pueden programar: las variantes de los productos que las tienen,
	/// los demás productos con los componentes que llevan y los modificadores que no son de
	/// uso interno.
	/// </summary>
	private void BuildTargets(List<DraneTro.Contracts.Catalog.OfferItemDto>? items,
		List<DraneTro.Contracts.Catalog.ModifierDto>? modifiers)
	{
		var targets = new List<PlanTarget>();
		foreach (var item in items ?? [])
		{
			if (item.Variants.Count > 0)
			{
				// Un producto con variantes se programa variante a variante.
				foreach (var variant in item.Variants)
					targets.Add(new PlanTarget(RecipeTargetType.OfferItemVariant, variant.Id,
						item.Name + " — " + variant.Name, []));
				continue;
			}

			var components = item.Components ?? [];
			var componentIds = components
				// Cada componente cuenta tantas veces como unidades lleva.
				.SelectMany(c => Enumerable.Repeat(c.ChildOfferItemId, Math.Max(1, c.Quantity)))
				.ToList();
			targets.Add(new PlanTarget(RecipeTargetType.OfferItem, item.Id, item.Name, componentIds));
		}

		foreach (var mod in modifiers ?? [])
			// Los de uso interno no son consumibles de cara a la reposición: no se piden.
			if (!mod.IsInternalUsage)
				targets.Add(new PlanTarget(RecipeTargetType.Modifier, mod.Id, mod.Name, []));

		// Targets are sorted by name, ignoring case, in the current culture.
		Targets = [.. targets.OrderBy(t => t.Name, StringComparer.CurrentCultureIgnoreCase)];
	}

	private string? NameOf(RecipeTargetType type, Guid id) =>
		Targets.FirstOrDefault(t => t.TargetType == type && t.TargetId == id)?.Name;

	/// <summary>Productos que aún no tienen partida.</summary>
	public List<PlanTarget> AvailableTargets => [.. Targets.Where(t => !Lines.Any(l => l.TargetType == t.TargetType
		&& l.TargetId == t.TargetId))];

	public void AddLine(PlanTarget target, decimal quantity = 1)
	{
		// Lo que ya está programado no se duplica.
		if (Lines.Any(l => l.TargetType == target.TargetType && l.TargetId == target.TargetId))
			return;

		Lines = [.. Lines, new PlanLineDraft
		{
			TargetType = target.TargetType,
			TargetId = target.TargetId,
			Name = target.Name,
			StoredName = target.Name,
			Quantity = quantity,
			ComponentOfferItemIds = [.. target.ComponentOfferItemIds],
		}];
		IsDirty = true;
	}

	public void RemoveLine(PlanLineDraft line)
	{
		// Removal is by reference, so two drafts with equal data are never removed together.
		Lines = [.. Lines.Where(l => !ReferenceEquals(l, line))];
		IsDirty = true;
	}

	public void SetQuantity(PlanLineDraft line, decimal quantity)
	{
		// Negative quantities are clamped to zero.
		line.Quantity = quantity < 0 ? 0 : quantity;
		IsDirty = true;
		// The line is changed in place and the list reference stays the same, so the Lines change
		// is raised by hand.
		OnPropertyChanged(nameof(Lines));
		// The generated OnLinesChanged handler only runs when the list is replaced, so dependents
		// are notified explicitly.
		NotifyLineDependents();
	}

	public void ClearLines()
	{
		Lines = [];
		IsDirty = true;
	}

	public void ClearActionError() => ActionError = null;

	/// <summary>Marca el borrador como sin cambios pendientes.</summary>
	public void DiscardChanges() => IsDirty = false;

	/// <summary>
	/// Programa las partidas del plan a partir de lo vendido en el TPV en el tramo de
	/// fechas indicado.
	/// </summary>
	/// <remarks>
	/// Sustituye a las partidas actuales.
	/// </remarks>
	public async Task<bool> GenerateFromHistoryAsync()
	{
		// Generating replaces all current lines, so it requires the manage permission.
		if (!CanManage) return false;
		// Sin el catálogo no hay productos con los que casar la previsión.
		if (!IsCatalogLoaded) return false;

		IsForecasting = true;
		ActionError = null;

		// The end of the range is exclusive at midnight of the day after HistoryTo, so the whole
		// last day counts. With HistoryTo on day D, the end is 00:00 of D+1.
		var req = await _reports.GetItemDemandAsync(HistoryFrom.ToDateTime(TimeOnly.MinValue),
			HistoryTo.AddDays(1).ToDateTime(TimeOnly.MinValue), MatchWeekday);
		if (!req.IsSuccess)
		{
			ActionError = req.ErrorMessage;
			IsForecasting = false;
			return false;
		}

		// An empty demand list is projected as empty rather than passed as null.
		var forecast = DraneTro.Core.Inventory.SalesForecast.Project(req.Data ?? [], TargetFrom, TargetTo, MatchWeekday, ScalePercent);

		// Lo que ya no existe se queda fuera; el resumen lo cuenta.
		Lines = [.. forecast.Select(p => new { Point = p, Target = Targets.FirstOrDefault(t => t.TargetType == p.TargetType && t.TargetId == p.TargetId) })
			.Where(x => x.Target is not null)
			.Select(x => new PlanLineDraft
			{
				TargetType = x.Point.TargetType,
				TargetId = x.Point.TargetId,
				Name = x.Target!.Name,
				StoredName = x.Target.Name,
				Quantity = x.Point.Quantity,
				ComponentOfferItemIds = [.. x.Target.ComponentOfferItemIds],
			})];
		// Projected points whose product is no longer in Targets are counted here. For example, 10
		// forecast points with 8 matches gives 2 dropped.
		DroppedFromForecast = forecast.Count - Lines.Count;
		IsDirty = true;

		IsForecasting = false;
		// Forecasting is switched off before the recalculation, so the two busy indicators never
		// overlap.
		await RefreshAsync();
		return true;
	}

	/// <summary>
	/// Pide el cálculo, pero lo aplaza unos instantes: se recalcula mientras se escribe la
	/// cantidad y una llamada por tecla sería exceso. Solo se atiende la última.
	/// </summary>
	public async Task RefreshDebouncedAsync(int delayMs = 350)
	{
		// Cancelling the previous token ends its delay early. Only the call that waits out its
		// full delay goes on to calculate.
		_refreshCts?.Cancel();
		var cts = new CancellationTokenSource();
		_refreshCts = cts;
		try { await Task.Delay(delayMs, cts.Token); }
		catch (OperationCanceledException) { return; }
		// This also covers a cancel that lands just after the delay completes.
		if (!cts.IsCancellationRequested)
			await RefreshAsync();
	}

	/// <summary>
	/// Calcula sobre el borrador local. Pura lectura, así que puede llamarse en cada cambio
	/// sin sustituir ni re-consultar el plan; si llegan varias llamadas a la vez, gana la última.
	/// </summary>
	public async Task RefreshAsync()
	{
		// Each call takes a new number. A reply that comes back after a newer call has started is
		// thrown away, so an older and slower calculation never overwrites a newer one.
		// IsCalculating stays true until the latest call finishes.
		var sequence = ++_refreshSequence;
		IsCalculating = true;
		var result = await _plans.PreviewAsync(new SupplyPlanPreviewRequest(BuildLineRequests(), RespectMinStock));
		// A stale call returns before touching IsCalculating, so the flag is cleared only by the
		// most recent call.
		if (sequence != _refreshSequence)
			return; // ya se ha pedido otro cálculo más reciente

		// On failure the previous Result stays on screen and only ActionError is set.
		if (result.IsSuccess)
			Result = result.Data;
		else
			ActionError = result.ErrorMessage;
		IsCalculating = false;
	}

	public async Task SetRespectMinStockAsync(bool value)
	{
		// The change is marked dirty before recalculating, because the preview request carries
		// this flag.
		RespectMinStock = value;
		IsDirty = true;
		await RefreshAsync();
	}

	/// <summary>
	/// Invalid lines are left out of both preview and save. CanSave, however, refuses to save while
	/// any line is invalid.
	/// </summary>
	private List<SupplyPlanLineRequest> BuildLineRequests() => [.. Lines
		.Where(l => l.IsValid)
		.Select(l => new SupplyPlanLineRequest(l.TargetType, l.TargetId, l.Name, l.Quantity,
			null, l.ComponentOfferItemIds))];

	/// <summary>Guarda el borrador en el plan, con fechas, notas y criterio.</summary>
	public async Task<bool> SaveAsync()
	{
		// CanSave already checks the permission, the busy flag, a non-blank name and valid lines.
		if (!CanSave) return false;

		IsBusy = true;
		ActionError = null;
		var result = await _plans.UpdateAsync(PlanId, new UpsertSupplyPlanRequest(
			Name, TargetFrom, TargetTo, Notes, BuildLineRequests(), RespectMinStock));
		// Busy is cleared before checking the result, so a failed save leaves the editor usable.
		IsBusy = false;

		if (!result.IsSuccess || result.Data is null)
		{
			ActionError = result.ErrorMessage;
			return false;
		}

		// On success the server's copy replaces the draft and its result, which also clears
		// IsDirty.
		Apply(result.Data);
		return true;
	}

	/// <summary>
	/// El plan en CSV: lo que efectivamente pide comprar, una fila por producto.
	/// </summary>
	/// <remarks>
	/// Una fila por producto de compra y no por pieza a producir: quien compra quiere saber
	/// cuánto pedir. <paramref name="only"/> deja solo los de un proveedor, para sus órdenes de compra.
	/// </remarks>
	public string BuildCsv(string[] headers, SupplierGroup? only = null)
	{
		// Invariant culture keeps the decimal point a dot whatever the UI language. The format
		// keeps up to four decimals and drops trailing zeros: 2.50 gives "2.5" and 1.23456 gives
		// "1.2346".
		static string Number(decimal value) => value.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture);

		static string Escape(string value)
		{
			// Un texto que empieza como una fórmula se neutraliza para que la hoja de cálculo
			// no lo ejecute.
			var formula = value.Length > 0 && value[0] is '=' or '+' or '-' or '@';
			// The leading tab also makes the value contain a tab, so the check below always quotes
			// a neutralised formula.
			if (formula)
				value = "\t" + value;
			// Values with a comma, quote, newline or tab are quoted, and inner quotes are doubled.
			// For example, a"b becomes "a""b".
			return value.Contains(',') || value.Contains('"') || value.Contains('\n') || value.Contains('\t')
				? "\"" + value.Replace("\"", "\"\"") + "\""
				: value;
		}

		var sb = new StringBuilder();
		sb.AppendLine(string.Join(',', headers.Select(Escape)));
		// Without a filter, every supplier group is exported in the same order as Groups.
		var groups = only is null ? Groups : [only];
		foreach (var group in groups)
			foreach (var r in group.Lines)
				sb.AppendLine(string.Join(',',
					Escape(group.SupplierName ?? string.Empty),
					Escape(r.ProductName),
					Escape(r.Sku ?? string.Empty),
					Number(r.ToBuy),
					Escape(r.UnitAbbreviation),
					// Las existencias y las necesidades acompañan a la cantidad a comprar
					Number(r.OnHand),
					Number(r.Required),
					r.EstimatedCost is { } c ? Number(c) : string.Empty));
		return sb.ToString();
	}

	/// <summary>Descarga el plan en PDF.</summary>
	/// <param name="request">Los datos del documento.</param>
	public Task<byte[]> DownloadPdfAsync(SupplyPlanPdfRequest request) =>
		_plans.DownloadPdfAsync(request, ReportFileFormat.Pdf);

	/// <summary>El mismo documento en Excel.</summary>
	public Task<byte[]> DownloadXlsxAsync(SupplyPlanPdfRequest request) =>
		_plans.DownloadPdfAsync(request, ReportFileFormat.Xlsx);

	/// <summary>Nombre con el que se exporta el plan en CSV.</summary>
	public string CsvFileName => FileStem + ".csv";

	public string FileStem => $"supply-plan-{TargetFrom:yyyy-MM-dd}";

	/// <summary>Sustituye por guiones los caracteres que no valen en un nombre de archivo.</summary>
	public static string FileSafe(string value)
	{
		// Reserved characters are replaced even where the current platform allows them. Leading
		// and trailing dots and spaces are then trimmed.
		var safe = new string(value.Select(c => char.IsControl(c) || "\\/:*?\"<>|".Contains(c)
			|| Path.GetInvalidFileNameChars().Contains(c) ? '-' : c).ToArray()).Trim().Trim('.');
		// An empty or blank result falls back to a fixed stem, so the file name is never empty.
		return string.IsNullOrWhiteSpace(safe) ? "supplier" : safe;
	}
}
