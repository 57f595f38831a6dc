using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>
/// Alcohol sales per permit category, and the yearly fee declaration built on them. The period
/// defaults to the previous calendar year.
/// </summary>
public partial class AlcoholReportViewModel : ObservableObject
{
    private readonly ReportService _reports;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;
    private readonly OrganizationService _organizations;
    private readonly SettingsService _settings;

    [ObservableProperty]
    private DateTime _from = new(DateTime.Today.Year - 1, 1, 1);

    [ObservableProperty]
    private DateTime _to = new(DateTime.Today.Year - 1, 12, 31);

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private AlcoholSalesReportDto? _report;

    private AlcoholFeePlan? _feePlan;

    [ObservableProperty]
    private AlcoholDeclarationDto? _stored;

    [ObservableProperty]
    private bool _isDeclarationBusy;

    [ObservableProperty]
    private string? _declarationActionError;

    [ObservableProperty]
    private AlcoholDeclarationDocument.Venue? _venue;

    public AlcoholReportViewModel(
        ReportService reports, ModuleService modules, IProfileService profile,
        OrganizationService organizations, SettingsService settings)
    {
        _reports = reports;
        _modules = modules;
        _profile = profile;
        _organizations = organizations;
        _settings = settings;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;
    public bool CanView => _profile.HasPermission(Permission.ViewReports);

    public bool CanExport => _profile.HasPermission(Permission.ExportReports);

    public bool CanRecount => _profile.HasPermission(Permission.EditOrder);

    public bool CanEditDeclaration => _profile.HasPermission(Permission.ManageOrganization);

    /// <summary>True when both the alcohol categories and the reports modules are on.</summary>
    public bool IsAvailable => _modules.IsAlcoholCategoriesEnabled && _modules.IsReportsEnabled;

    private IReadOnlyList<AlcoholCategoryRow> _categoryRows = [];

    private void Recompute()
    {
        // Every planner category gets a key even with no sales; a missing total stays null here
        // and counts as zero net below.
        var totals = AlcoholFeePlanner.Categories.ToDictionary(c => c, c => Report?.Categories.FirstOrDefault(t => t.Category == c));

        // A plan is built only for a whole calendar year, using the year of the loaded period
        // rather than the edited From field.
        var plan = IsFeeApplicable && Report != null && _loadedPeriod is { } period
            ? AlcoholFeePlanner.Plan(
                period.Item1.Year,
                totals.ToDictionary(t => t.Key, t => t.Value?.NetValue ?? 0m),
                Declaration)
            : null;

        _feePlan = plan;

        // Without permits the estimate follows the enacted tariff; with them only a decided line carries one.
        _categoryRows = AlcoholFeePlanner.Categories
            .Select(category =>
            {
                var total = totals[category];
                var net = total?.NetValue ?? 0m;

                AlcoholPermitFee.Estimate? estimate = null;
                if (plan is not null)
                {
                    if (!HasPermits)
                    {
                        // With no permits held, each category is priced at the tariff enacted for
                        // the plan's fee year.
                        estimate = AlcoholPermitFee.For(category, net, AlcoholTariffs.EnactedFor(plan.FeeYear));
                    }
                    else
                    {
                        // First assumes the plan has a line for every category in
                        // AlcoholFeePlanner.Categories; a category with no line would throw here.
                        var line = plan.Lines.First(l => l.Category == category);
                        if (line.Status == AlcoholFeeStatus.Payable && line.Estimate is { } decided)
                            estimate = decided with { Fee = line.Fee };
                    }
                }

                return new AlcoholCategoryRow(
                    category,
                    total?.Quantity ?? 0,
                    total?.GrossValue ?? 0m,
                    total?.ReturnedValue ?? 0m,
                    net,
                    total?.VolumeLitres,
                    total?.PureAlcoholLitres,
                    estimate);
            })
            .ToList();
    }

    public IReadOnlyList<AlcoholSalesItemDto> Items => Report?.Items ?? [];
    public IReadOnlyList<AlcoholUnmarkedItemDto> Unmarked => Report?.Unmarked ?? [];

    public IReadOnlyList<AlcoholOutdatedItemDto> Outdated => Report?.Outdated ?? [];

    /// <summary>Lines the last recount corrected, so the result can be judged and undone.</summary>
    public int LinesCorrected => Report?.LinesCorrected ?? 0;

    public bool CanUndoRecount => CanRecount && LinesCorrected > 0;

    public decimal TotalNetValue => CategoryRows.Sum(r => r.NetValue);

    /// <summary>The fee is only worked out when the loaded period is one whole calendar year.</summary>
    public bool IsFeeApplicable
    {
        get
        {
            if (_loadedPeriod is not { } period) return false;
            // For example, 2024-01-01 to 2024-12-31 qualifies, but 2024-01-01 to 2025-12-31 does
            // not, because the years differ.
            return period.Item1.Month == 1 && period.Item1.Day == 1 &&
                   period.Item2.Month == 12 && period.Item2.Day == 31 &&
                   period.Item1.Year == period.Item2.Year;
        }
    }

    /// <summary>The saved declaration profile with its holder and permits.</summary>
    public AlcoholDeclarationProfile Declaration => _modules.AlcoholDeclaration;

    public bool HasPermits => Declaration.Permits.Count > 0;

    public AlcoholFeePlan? FeePlan => _feePlan;

    public IReadOnlyList<AlcoholDeclarationBlock> PreviewBlocks => AlcoholDeclarationRules.Blocks(new AlcoholDeclarationFacts(
        Report?.CatalogUnavailable == true,
        Unmarked.Count,
        false,
        RefundAnomalies.Count,
        false,
        FeePlan,
        Declaration,
        ProfileKnown: true,
        TimeZoneKnown: Report?.Period?.TimeZone is not null,
        CalendarYear: IsFeeApplicable,
        PointOfSaleAttested: true,
        ReturnPolicyConfirmed: true));

    public IReadOnlyList<AlcoholRefundAnomalyDto> RefundAnomalies => Report?.RefundAnomalies ?? [];

    /// <summary>True when the loaded period came without a time zone.</summary>
    public bool IsBrowserWindow => Report?.Period is { TimeZone: null };

    public bool CanFileDeclaration => _profile.HasPermission(Permission.ManageOrganization);

    /// <summary>
    /// The blocks of the stored declaration while it is prepared, none once it has moved on,
    /// or the preview while nothing is stored.
    /// </summary>
    public IReadOnlyList<AlcoholDeclarationBlock> DeclarationBlocks
    {
        get
        {
            if (Stored is { } stored)
            {
                return stored.Status == AlcoholDeclarationStatus.Draft
                    ? stored.Blocks // a block belongs to the prepared state
                    : [];
            }
            return PreviewBlocks;
        }
    }

    public bool CanPrepareDeclaration => CanExport && IsFeeApplicable && Stored is null && !IsDeclarationBusy;

    public bool CanRecalculateDeclaration =>
        CanExport && Stored is { Status: AlcoholDeclarationStatus.Draft } && !IsDeclarationBusy;

    /// <summary>Enabled for a prepared declaration with nothing left to resolve.</summary>
    public bool CanFinalizeDeclaration =>
        CanExport
        && Stored is { Status: AlcoholDeclarationStatus.Draft, Blocks.Count: 0 }
        && !IsDeclarationBusy;

    public bool CanReopenDeclaration =>
        CanExport && Stored is { Status: AlcoholDeclarationStatus.Final } && !IsDeclarationBusy;

    /// <summary>Filing a finalized declaration takes the filing permission rather than the export one.</summary>
    public bool CanSubmitFiling =>
        CanFileDeclaration && Stored is { Status: AlcoholDeclarationStatus.Final } && !IsDeclarationBusy;

    public bool CanReconcileDeclaration =>
        CanExport && Stored is { Status: AlcoholDeclarationStatus.Filed } && !IsDeclarationBusy;

    /// <summary>Whether the prepared declaration is still blocked by what the given acknowledgement covers.</summary>
    public bool NeedsReview(AlcoholAcknowledgementKind kind)
    {
        // Once the declaration is finalized or filed, nothing needs review, whatever blocks it
        // still lists.
        if (Stored is not { Status: AlcoholDeclarationStatus.Draft } d) return false;
        var block = kind switch
        {
            AlcoholAcknowledgementKind.UnmarkedLines => AlcoholDeclarationBlock.UnmarkedNotReviewed,
            AlcoholAcknowledgementKind.RefundAnomalies => AlcoholDeclarationBlock.RefundsNotReviewed,
            AlcoholAcknowledgementKind.SinglePointOfSale => AlcoholDeclarationBlock.PointOfSaleNotAttested,
            _ => AlcoholDeclarationBlock.ReturnPolicyNotConfirmed,
        };
        return d.Blocks.Contains(block);
    }

    /// <summary>Discount reconciliation rows that affected at least one order.</summary>
    public IReadOnlyList<AlcoholDiscountReconciliationDto> DiscountSplitDifferences =>
        Report?.DiscountReconciliation?.Where(r => r.OrdersAffected > 0).ToList()
        ?? [];

    public bool CanDownloadDeclaration => CanExport && !IsDeclarationBusy
        && Stored is { Status: AlcoholDeclarationStatus.Draft, Blocks.Count: 0 } or { Status: not AlcoholDeclarationStatus.Draft };

    public Task<bool> PrepareDeclarationAsync() => CanPrepareDeclaration && _loadedPeriod is { } period
        ? RunDeclarationAsync(() => _reports.OpenAlcoholDeclarationAsync(period.Item1.Year))
        : Task.FromResult(false);

    public bool CanPrepareCorrection => CanExport && Stored is { Status: AlcoholDeclarationStatus.Filed } && !IsDeclarationBusy;

    public Task<bool> PrepareCorrectionAsync()
    {
        // A correction keeps the year and return policy of the filed version.
        if (!CanPrepareCorrection || Stored is not { } filed) return Task.FromResult(false);
        // A correction opens from the filed version's year and return policy, not from the loaded
        // period.
        return RunDeclarationAsync(() => _reports.OpenAlcoholDeclarationAsync(filed.SalesYear, filed.ReturnPolicy));
    }

    public Task<bool> RecalculateDeclarationAsync() =>
        RunStoredAsync(id => _reports.RecalculateAlcoholDeclarationAsync(id));

    public Task<bool> AcknowledgeAsync(AlcoholAcknowledgementKind kind, string? note) =>
        RunStoredAsync(id => _reports.AcknowledgeAlcoholDeclarationAsync(id, kind, note));

    public Task<bool> FinalizeDeclarationAsync() => RunStoredAsync(id => _reports.FinalizeAlcoholDeclarationAsync(id));

    public Task<bool> ReopenDeclarationAsync() => RunStoredAsync(id => _reports.ReopenAlcoholDeclarationAsync(id));

    public Task<bool> FileDeclarationAsync() =>
        RunStoredAsync(id => _reports.FileAlcoholDeclarationAsync(id), CanFileDeclaration);

    public async Task<int?> ReconcileDeclarationAsync()
    {
        if (Stored is not { } d || !CanReconcileDeclaration) return null;

        // Unlike RunDeclarationAsync, this path does not check CanExport again or use try/finally,
        // so an exception from the service leaves the busy flag set.
        IsDeclarationBusy = true;
        DeclarationActionError = null;

        var result = await _reports.ReconcileAlcoholDeclarationAsync(d.Id);
        if (result is { IsSuccess: true, Data: not null })
        {
            var refreshed = await _reports.GetAlcoholDeclarationAsync(d.Id);
            if (refreshed is { IsSuccess: true, Data: { } fresh }) Stored = fresh;
        }
        else
        {
            DeclarationActionError = result.ErrorMessage;
        }

        IsDeclarationBusy = false;
        // This is null on failure, and also when the call succeeded without data, which then
        // leaves Stored and the error message unchanged.
        return result.Data?.AdjustmentsRecorded;
    }

    public async Task<byte[]?> DownloadDeclarationAsync()
    {
        if (!CanDownloadDeclaration || Stored is not { } d) return null;

        IsDeclarationBusy = true;
        // The busy flag is cleared in finally, so a failed download still re-enables the
        // declaration buttons.
        try { return await _reports.DownloadAlcoholDeclarationDocumentAsync(d.Id); }
        finally { IsDeclarationBusy = false; }
    }

    /// <summary>Runs an action on the shown declaration and takes the server's version of it afterwards.</summary>
    private Task<bool> RunStoredAsync(Func<Guid, Task<Api.Core.ApiResult<AlcoholDeclarationDto>>> call, bool? permitted = null)
    {
        if (Stored is not { } d) return Task.FromResult(false);
        return RunDeclarationAsync(() => call(d.Id), permitted);
    }

    /// <summary>
    /// On failure the server's message is shown and the declaration is fetched again, so the state
    /// shown stays the server's rather than what the rejected call assumed.
    /// </summary>
    private async Task<bool> RunDeclarationAsync(Func<Task<Api.Core.ApiResult<AlcoholDeclarationDto>>> call, bool? permitted = null)
    {
        // Every declaration action passes this export check, or filing its filing permission
        // instead, as well as its own Can* check.
        if (IsDeclarationBusy || !(permitted ?? CanExport)) return false;

        IsDeclarationBusy = true;
        DeclarationActionError = null;

        var result = await call();
        if (result is { IsSuccess: true, Data: { } stored })
        {
            Stored = stored;
        }
        else
        {
            DeclarationActionError = result.ErrorMessage;
            // A rejected call may mean the server moved the declaration on, so the stored copy is
            // reloaded and the buttons follow the real status.
            if (Stored is { } shown)
            {
                var refreshed = await _reports.GetAlcoholDeclarationAsync(shown.Id);
                if (refreshed is { IsSuccess: true, Data: { } now }) Stored = now;
            }
        }

        IsDeclarationBusy = false;
        return result.IsSuccess;
    }

    private async Task LoadStoredAsync()
    {
        // Cleared first, so a year that is not whole, or a failed lookup, shows no declaration
        // from an earlier period.
        Stored = null;
        if (!IsFeeApplicable || _loadedPeriod is not { } period) return;

        var list = await _reports.GetAlcoholDeclarationsAsync();
        if (list is not { IsSuccess: true, Data: { } all }) return;

        // One declaration per calendar year; a version still open comes before a submitted one.
        var current = all
            .Where(d => d.SalesYear == period.Item1.Year && d.Status != AlcoholDeclarationStatus.Superseded)
            .OrderBy(d => d.Status == AlcoholDeclarationStatus.Filed ? 1 : 0)
            .FirstOrDefault();

        // The list entry is fetched again in full, because the blocks and status shown come from
        // the single-item response.
        if (current is not null && await _reports.GetAlcoholDeclarationAsync(current.Id) is { IsSuccess: true, Data: { } dto })
            Stored = dto;
    }

    /// <summary>A new permit runs from the start of the report's year to three years past the later of that year and this one.</summary>
    private DateOnly DefaultValidFrom => new(From.Year, 1, 1);
    /// <summary>
    /// For example, with a report from 2023 opened in 2025, the default runs from 2023-01-01 to
    /// 2028-12-31.
    /// </summary>
    private DateOnly DefaultValidTo => new(Math.Max(From.Year, DateTime.Today.Year) + 3, 12, 31);

    public void AddPermit(AlcoholCategory category)
    {
        var list = PermitDrafts.ToList();
        // Right after the category's last permit.
        var index = list.FindLastIndex(d => d.Category == category);
        list.Insert(index + 1, NewDraft(category, held: true));
        // A new list is assigned, not edited in place, so OnPermitDraftsChanged fires and
        // subscribes the new draft.
        PermitDrafts = list;
    }

    public void RemovePermit(AlcoholPermitDraft draft)
    {
        if (PermitDrafts.Count(d => d.Category == draft.Category) <= 1)
        {
            // The last permit of a category cannot be removed, only marked as not held.
            draft.IsHeld = false;
            return;
        }

        // Drafts are removed by reference, because two drafts with the same values must still be
        // told apart.
        PermitDrafts = PermitDrafts.Where(d => !ReferenceEquals(d, draft)).ToList();
    }

    private void OnDraftChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) =>
        OnPropertyChanged(nameof(CanSaveDeclaration));

    public bool CanSaveDeclaration =>
        CanEditDeclaration && !IsSavingDeclaration && PermitDrafts.All(d => d.IsValid);

    private AlcoholPermitDraft NewDraft(AlcoholCategory category, bool held) => new()
    {
        Category = category,
        IsHeld = held,
        ValidFrom = DefaultValidFrom,
        ValidTo = DefaultValidTo,
    };

    [ObservableProperty]
    private string _holderName = string.Empty;

    [ObservableProperty]
    private string _pointOfSaleAddress = string.Empty;

    [ObservableProperty]
    private string _authority = string.Empty;

    [ObservableProperty]
    private bool _singlePointOfSale;

    [ObservableProperty]
    private List<AlcoholPermitDraft> _permitDrafts = [];

    /// <summary>Fills the editor from what is saved, or from one row not held per category when nothing is.</summary>
    public void BeginEditDeclaration()
    {
        var saved = Declaration;
        HolderName = saved.HolderName ?? string.Empty;
        PointOfSaleAddress = saved.PointOfSaleAddress ?? string.Empty;
        Authority = saved.Authority ?? string.Empty;
        SinglePointOfSale = saved.SinglePointOfSale;

        PermitDrafts = AlcoholFeePlanner.Categories.SelectMany(category =>
            saved.PermitsOf(category) is { Count: > 0 } permits
                ? permits.OrderBy(p => p.ValidFrom).Select(p => new AlcoholPermitDraft
                {
                    Category = category,
                    IsHeld = true,
                    Number = p.Number ?? string.Empty,
                    Scope = p.Scope,
                    ValidFrom = p.ValidFrom ?? DefaultValidFrom,
                    ValidTo = p.ValidTo ?? DefaultValidTo,
                })
                : [NewDraft(category, held: false)]
        ).ToList();

        DeclarationError = null;
    }

    /// <summary>
    /// Blank or whitespace-only text becomes null, so the saved profile keeps no empty strings.
    /// </summary>
    internal static string? Trim(string? s) => string.IsNullOrWhiteSpace(s) ? null : s.Trim();

    [ObservableProperty]
    private bool _isSavingDeclaration;

    [ObservableProperty]
    private string? _declarationError;

    public async Task<bool> SaveDeclarationAsync()
    {
        if (!CanSaveDeclaration) return false;

        // Drafts that are not held are dropped, so a category left with only a not-held row is
        // saved with no permit.
        var permits = PermitDrafts.Where(d => d.IsHeld).Select(d => new AlcoholPermit(
                d.Category,
                Trim(d.Number),
                d.ValidFrom,
                d.ValidTo,
                d.Scope))
            .ToList();

        var profile = new AlcoholDeclarationProfile(
            Trim(HolderName),
            Trim(PointOfSaleAddress),
            Trim(Authority),
            permits,
            SinglePointOfSale);

        IsSavingDeclaration = true;
        DeclarationError = null;

        var result = await _settings.UpsertOrganizationSettingAsync(
            new UpsertSettingRequest("alcohol.declaration", profile.ToJson()));

        // Cleared before the result is checked, so saving can be tried again after a failure.
        IsSavingDeclaration = false;

        if (!result.IsSuccess)
        {
            DeclarationError = result.ErrorMessage;
            return false;
        }

        // The module copy is updated only after the server accepts it, because Declaration reads
        // from that copy.
        _modules.SetAlcoholDeclaration(profile);
        NotifyDeclarationChanged();
        return true;
    }

    private void NotifyDeclarationChanged()
    {
        // Everything derived from the permits, too — the rows carrying the estimates and the
        // decision flags follow them.
        Recompute();
        OnPropertyChanged(nameof(Declaration));
        OnPropertyChanged(nameof(HasPermits));
        OnPropertyChanged(nameof(CategoryRows));
        OnPropertyChanged(nameof(FeePlan));
        NotifyDeclarationBlocks();
    }

    private void NotifyDeclarationBlocks()
    {
        // The blocks, together with every action that depends on them.
        OnPropertyChanged(nameof(PreviewBlocks));
        OnPropertyChanged(nameof(DeclarationBlocks));
        OnPropertyChanged(nameof(CanDownloadDeclaration));
        OnPropertyChanged(nameof(CanPrepareDeclaration));
        OnPropertyChanged(nameof(CanRecalculateDeclaration));
        OnPropertyChanged(nameof(CanFinalizeDeclaration));
        OnPropertyChanged(nameof(CanReopenDeclaration));
        OnPropertyChanged(nameof(CanSubmitFiling));
        OnPropertyChanged(nameof(CanReconcileDeclaration));
        OnPropertyChanged(nameof(CanPrepareCorrection));
    }

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        DeclarationActionError = null;

        // The venue is fetched once, alongside the report; if it fails the report still shows.
        var venueTask = Venue is null ? _organizations.GetMeAsync() : null;
        var result = await _reports.GetAlcoholSalesAsync(From, To);
        if (venueTask is not null && await venueTask is { IsSuccess: true, Data: { } org })
            Venue = new AlcoholDeclarationDocument.Venue(org.Name, org.Address, org.Nip);

        if (result.IsSuccess)
        {
            // The period is stored only on success, so a failed load keeps the previous period for
            // the recount and fee checks while Report is cleared.
            _loadedPeriod = (From.Date, To.Date);
            Report = result.Data;
            // The stored declaration is looked up after Report is set, because LoadStoredAsync
            // uses IsFeeApplicable, which reads the period stored just above.
            await LoadStoredAsync();
        }
        else
        {
            Report = null;
            Stored = null;
            Error = result.ErrorMessage;
        }

        IsLoading = false;
    }

    /// <summary>What <see cref="Report"/> was loaded for — the fields may have been edited since.</summary>
    private (DateTime, DateTime)? _loadedPeriod;

    public IReadOnlyList<AlcoholCategoryRow> CategoryRows => _categoryRows;

    [ObservableProperty]
    private bool _isRecounting;

    [ObservableProperty]
    private string? _recountError;

    /// <summary>Re-derives every line of the loaded period from the receipts it stands for.</summary>
    public Task<int?> RecountAsync() => RunRecountAsync(undo: false);

    /// <summary>Restores the figures from before the last recount.</summary>
    public Task<int?> UndoRecountAsync() => RunRecountAsync(undo: true);

    private async Task<int?> RunRecountAsync(bool undo)
    {
        // Re-derive exactly the page already shown: the dates may have been edited since.
        if (!CanRecount || _loadedPeriod is not { } period || IsRecounting) return null;

        IsRecounting = true;
        RecountError = null;

        var result = undo
            ? await _reports.UndoAlcoholRecountAsync(period.Item1, period.Item2)
            : await _reports.RecountAlcoholSalesAsync(period.Item1, period.Item2);

        IsRecounting = false;

        if (!result.IsSuccess || result.Data is null)
        {
            RecountError = result.ErrorMessage;
            return null;
        }

        // So the fields name the page that is actually shown.
        From = period.Item1;
        To = period.Item2;
        await LoadAsync();
        return result.Data.LinesUpdated;
    }

    public Task<byte[]?> DownloadPdfAsync(AlcoholSalesPdfRequest request, bool landscape,
        ReportFileFormat format = ReportFileFormat.Pdf) =>
        _reports.DownloadAlcoholSalesPdfAsync(request, landscape, format);

    partial void OnReportChanged(AlcoholSalesReportDto? value)
    {
        // The rows and plan are cached fields, so they are rebuilt before any binding reads them.
        Recompute();
        OnPropertyChanged(nameof(FeePlan));
        OnPropertyChanged(nameof(CategoryRows));
        OnPropertyChanged(nameof(Items));
        OnPropertyChanged(nameof(Unmarked));
        OnPropertyChanged(nameof(Outdated));
        OnPropertyChanged(nameof(RefundAnomalies));
        OnPropertyChanged(nameof(DiscountSplitDifferences));
        OnPropertyChanged(nameof(IsBrowserWindow));
        OnPropertyChanged(nameof(LinesCorrected));
        // Undo is offered only when the reloaded report still shows corrected lines, so it has to
        // be raised after every report change.
        OnPropertyChanged(nameof(CanUndoRecount));
        OnPropertyChanged(nameof(TotalNetValue));
        OnPropertyChanged(nameof(IsFeeApplicable));
        NotifyDeclarationBlocks();
    }

    partial void OnStoredChanged(AlcoholDeclarationDto? value) => NotifyDeclarationBlocks();

    partial void OnIsDeclarationBusyChanged(bool value) => NotifyDeclarationBlocks();

    partial void OnVenueChanged(AlcoholDeclarationDocument.Venue? value) => NotifyDeclarationBlocks();

    partial void OnPermitDraftsChanged(List<AlcoholPermitDraft>? oldValue, List<AlcoholPermitDraft> newValue)
    {
        // Handlers are moved from the old drafts to the new ones, so discarded drafts no longer
        // update CanSaveDeclaration.
        foreach (var draft in oldValue ?? [])
            draft.PropertyChanged -= OnDraftChanged;

        foreach (var draft in newValue)
            draft.PropertyChanged += OnDraftChanged;

        OnPropertyChanged(nameof(CanSaveDeclaration));
    }

    partial void OnIsSavingDeclarationChanged(bool value) => OnPropertyChanged(nameof(CanSaveDeclaration));
}
