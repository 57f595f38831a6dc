using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Delivery;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;

namespace DraneTro.Core.ViewModels.Delivery;

/// <summary>
/// The venue's external-delivery connections: provider-managed listings loaded from the API,
/// with enable/disable and a test audit. Actions delegate to the backend endpoints.
/// Action failures surface via <see cref="ActionError"/> without discarding the
/// loaded list.
/// </summary>
public partial class DeliveryConnectionsViewModel : ObservableObject
{
    private readonly DeliveryService _delivery;
    private readonly ModifierService _modifiers;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    private readonly IConfigService _config;

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string? _actionError;
    [ObservableProperty] private List<DeliveryProviderDto> _providers = [];
    [ObservableProperty] private List<DeliveryConnectionDto> _connections = [];

    [ObservableProperty] private bool _signInCompleted;

    // ------------------------------------------------------------------
    // Create / edit form — a provider's fields come from the catalog the
    // backend serves (DeliveryProviderDto.ConfigFields); venue-typed values
    // are keyed in _formValues and sent trimmed on submit.
    // ------------------------------------------------------------------
    [ObservableProperty] private bool _isEditMode;
    [ObservableProperty] private DeliveryProvider? _formProvider;
    [ObservableProperty] private string _formDisplayName = string.Empty;
    [ObservableProperty] private string _formExternalStoreId = string.Empty;
    [ObservableProperty] private bool _formAutoAccept;
    [ObservableProperty] private Guid? _formFeeModifierId;
    [ObservableProperty] private List<ModifierDto> _feeModifierChoices = [];

    /// <summary>
    /// Null when no fee line is chosen, or when the saved id is not among the loaded choices.
    /// </summary>
    public ModifierDto? FormFeeModifier => FeeModifierChoices
        .FirstOrDefault(m => m.Id == FormFeeModifierId);
    [ObservableProperty] private string? _submitError;
    [ObservableProperty] private bool _isSubmitting;

    private DeliveryConnectionDto? _editing;
    private IReadOnlyList<string> _configuredSecrets = [];
    private readonly Dictionary<string, string> _formValues = new(StringComparer.Ordinal);

    partial void OnFormProviderChanged(DeliveryProvider? value)
    {
        // In edit mode the values loaded by BeginEdit must stay in place. BeginEdit sets
        // FormProvider after filling _formValues, so clearing here would wipe them.
        if (!IsEditMode)
            _formValues.Clear();
        OnPropertyChanged(nameof(FormFields));
        OnPropertyChanged(nameof(FormAssignsStoreId));
        OnPropertyChanged(nameof(CanSubmit));
    }

    partial void OnFormDisplayNameChanged(string value) => OnPropertyChanged(nameof(CanSubmit));

    partial void OnFormExternalStoreIdChanged(string value) => OnPropertyChanged(nameof(CanSubmit));

    partial void OnFormFeeModifierIdChanged(Guid? value) => OnPropertyChanged(nameof(FormFeeModifier));

    partial void OnIsSubmittingChanged(bool value) => OnPropertyChanged(nameof(CanSubmit));

    public IReadOnlyList<ProviderConfigFieldDto> FormFields =>
        Providers.FirstOrDefault(p => p.Provider == FormProvider)?.ConfigFields
        ?? Array.Empty<ProviderConfigFieldDto>();

    /// <summary>The value currently typed into a provider field (empty when untouched).</summary>
    public string FieldValue(string key) =>
        _formValues.TryGetValue(key, out var v) ? v : string.Empty;

    public void SetFieldValue(string key, string value)
    {
        _formValues[key] = value;
        // CanSubmit does not read field values, but it is raised again so the submit button is
        // refreshed after each keystroke.
        OnPropertyChanged(nameof(CanSubmit));
    }

    /// <summary>True when this (edited) connection already holds a provider secret.</summary>
    public bool IsSecretConfigured(string key) => _configuredSecrets.Contains(key);

    /// <summary>
    /// The store id is needed only when the provider does not assign its own. Blank provider fields
    /// are not checked here; CanEnable checks the saved required ones later.
    /// </summary>
    public bool CanSubmit => !IsSubmitting
        && FormProvider is not null
        && !string.IsNullOrWhiteSpace(FormDisplayName)
        && (FormAssignsStoreId || !string.IsNullOrWhiteSpace(FormExternalStoreId));

    /// <summary>True when the chosen provider assigns its own store ids (e.g. Bolt) — no store
    /// id needed on the form.</summary>
    public bool FormAssignsStoreId =>
        Providers.FirstOrDefault(p => p.Provider == FormProvider) is { } def
        && !def.Capabilities.HasFlag(DeliveryProviderCapabilities.StoreIdAssignedByPos);

    /// <summary>True when this connection's provider assigns its own store ids — the
    /// store-id field then renders disabled.</summary>
    public static bool AssignsStoreId(DeliveryConnectionDto connection) =>
        !connection.Capabilities.HasFlag(DeliveryProviderCapabilities.StoreIdAssignedByPos);

    public void BeginCreate()
    {
        IsEditMode = false;
        _editing = null;
        _configuredSecrets = [];
        _formValues.Clear();
        // With one provider on offer it is chosen at once. With zero or several, the user must
        // pick one, and CanSubmit stays false until then.
        FormProvider = Providers.Count == 1 ? Providers[0].Provider : null;
        FormDisplayName = string.Empty;
        FormExternalStoreId = string.Empty;
        FormAutoAccept = false;
        FormFeeModifierId = null;
        SubmitError = null;
        IsSubmitting = false;
        OnPropertyChanged(nameof(FormFields));
    }

    public void BeginEdit(DeliveryConnectionDto connection)
    {
        IsEditMode = true;
        _editing = connection;
        _configuredSecrets = connection.ConfiguredSecretKeys;
        _formValues.Clear();
        // Prefill the provider's required fields with the saved non-secret values.
        foreach (var (key, value) in connection.Settings)
            _formValues[key] = value;
        FormProvider = connection.Provider;
        FormDisplayName = connection.DisplayName;
        FormExternalStoreId = connection.ExternalStoreId;
        FormAutoAccept = connection.AutoAccept;
        FormFeeModifierId = connection.FeeModifierId;
        SubmitError = null;
        IsSubmitting = false;
        OnPropertyChanged(nameof(FormFields));
    }

    /// <summary>
    /// Submits the form; on success clears it (only the saved values) and returns true.
    /// </summary>
    public async Task<bool> SubmitAsync()
    {
        // Guards against a double submit, because IsSubmitting turns CanSubmit false for the whole
        // request.
        if (!CanSubmit)
            return false;
        SubmitError = null;
        IsSubmitting = true;

        var fields = FormFields;
        // Every non-secret field is sent, blank ones as an empty string. Clearing a setting
        // therefore sends the clear to the backend.
        var settings = fields
            .Where(f => f.FieldType != ProviderConfigFieldType.Secret)
            .ToDictionary(f => f.Key, f => FieldValue(f.Key).Trim());
        // Blank secrets are left out, so an edit that leaves a secret box empty sends no value for
        // it. IsSecretConfigured lets the view show that the secret is already set.
        var secrets = fields
            .Where(f => f.FieldType == ProviderConfigFieldType.Secret
                        && !string.IsNullOrWhiteSpace(FieldValue(f.Key)))
            .ToDictionary(f => f.Key, f => FieldValue(f.Key).Trim());

        var result = IsEditMode
            ? await _delivery.UpdateConnectionAsync(_editing!.Id, new UpdateDeliveryConnectionRequest(
                FormDisplayName.Trim(), FormExternalStoreId.Trim(), FormAutoAccept, settings, secrets, FormFeeModifierId))
            : await _delivery.CreateConnectionAsync(new CreateDeliveryConnectionRequest(
                FormProvider!.Value, FormDisplayName.Trim(), FormExternalStoreId.Trim(), FormAutoAccept, settings, secrets, FormFeeModifierId));

        // Cleared before checking the result, so a failed submit can be tried again without
        // reopening the form.
        IsSubmitting = false;
        if (!result.IsSuccess || result.Data is null)
        {
            SubmitError = result.ErrorMessage;
            return false;
        }

        // Only the typed field values are cleared; the other form properties keep their values
        // until the next BeginCreate or BeginEdit.
        _formValues.Clear();
        Replace(result.Data);
        return true;
    }

    // ------------------------------------------------------------------
    // Delete — the delete control opens a confirmation dialog first.
    // ------------------------------------------------------------------
    [ObservableProperty] private DeliveryConnectionDto? _deleteTarget;
    [ObservableProperty] private string? _deleteError;
    [ObservableProperty] private bool _isDeleting;

    public void BeginDelete(DeliveryConnectionDto connection)
    {
        DeleteTarget = connection;
        DeleteError = null;
        IsDeleting = false;
    }

    /// <summary>
    /// Confirms the pending deletion; on success removes the row and returns true.
    /// </summary>
    public async Task<bool> ConfirmDeleteAsync()
    {
        if (DeleteTarget is null)
            return false;
        IsDeleting = true;
        // If the call fails, DeleteTarget stays set so the dialog can show DeleteError and the
        // user can try again.
        var result = await _delivery.DeleteConnectionAsync(DeleteTarget.Id);
        IsDeleting = false;
        if (!result.IsSuccess)
        {
            DeleteError = result.ErrorMessage;
            return false;
        }
        // Builds a new list instead of removing in place, because only assigning Connections
        // raises the change notification the view listens to.
        Connections = Connections.Where(c => c.Id != DeleteTarget.Id).ToList();
        return true;
    }

    /// <summary>
    /// Per-connection test results from this session, newest-request-wins.
    /// Keyed by connection id; the view shows the matching audit.
    /// </summary>
    public Dictionary<Guid, DeliveryConnectionTestResultDto> TestResults { get; } = [];

    /// <param name="profile">Who can see this page (the Delivery.View permission gates it).</param>
    /// <param name="modules">The delivery module's tenant flag — while it is off the
    /// page cannot be viewed.</param>
    public DeliveryConnectionsViewModel(
        DeliveryService delivery, IProfileService profile, ModuleService modules, IConfigService config,
        ModifierService modifiers)
    {
        _modifiers = modifiers;
        _delivery = delivery;
        _profile = profile;
        _modules = modules;
        _config = config;
    }

    // Viewing needs the tenant's delivery module and the Delivery.View permission.
    public bool IsLoggedIn => _profile.IsLoggedIn;
    public bool CanView => _modules.IsDeliveryEnabled && _profile.HasPermission(Permission.ManageDeliveryOrders);

    public bool IsBusy(Guid connectionId) => _busy.Contains(connectionId);

    /// <summary>The provider catalog definition behind a connection (drives capability-aware UX).</summary>
    public DeliveryProviderDto? ProviderOf(DeliveryConnectionDto connection) =>
        Providers.FirstOrDefault(p => p.Provider == connection.Provider);

    /// <summary>The exact URL this connection's provider must call — shown so the venue can
    /// copy it verbatim into the provider's portal.</summary>
    public string WebhookUrl(DeliveryConnectionDto connection) =>
        _config.BaseUrl.TrimEnd('/') + connection.WebhookPath;

    /// <summary>Enabled only once the venue's claim succeeded, the credentials are valid AND every
    /// REQUIRED provider field carries a value in the saved settings. Optional fields (e.g. a
    /// Just Eat client id) may stay blank until connected.</summary>
    public bool CanEnable(DeliveryConnectionDto connection) =>
        connection.VenueClaimed
        && connection.CredentialStatus == CredentialStatus.Configured
        && (ProviderOf(connection)?.ConfigFields ?? Array.Empty<ProviderConfigFieldDto>())
            .Where(f => f.FieldType != ProviderConfigFieldType.Secret && f.IsRequired)
            .All(f => connection.Settings.TryGetValue(f.Key, out var v) && !string.IsNullOrWhiteSpace(v));

    // ------------------------------------------------------------------
    // In-panel OAuth sign-in (provider capability SignInWithProvider)
    // ------------------------------------------------------------------

    /// <summary>True when the venue has not yet claimed the provider and the provider offers sign-in.</summary>
    public static bool NeedsVenueSignIn(DeliveryConnectionDto connection) =>
        !connection.VenueClaimed && CanConnectBySignIn(connection);

    public static bool CanConnectBySignIn(DeliveryConnectionDto connection) =>
        connection.Capabilities.HasFlag(DeliveryProviderCapabilities.OAuthConnect);

    /// <summary>
    /// Returns the provider-hosted sign-in URL (null when unavailable).
    /// </summary>
    public async Task<string?> BeginSignInAsync(DeliveryConnectionDto connection)
    {
        string? url = null;
        await RunAsync(connection.Id, async () =>
        {
            var result = await _delivery.GetAuthorizeUrlAsync(connection.Id);
            url = result.Data?.Url;
            // A success with no URL counts as a failure, so the caller gets null and ActionError
            // shows the message.
            return (result.IsSuccess && url is not null, result.ErrorMessage);
        });
        return url;
    }

    /// <summary>
    /// Passes the desktop a provider redirect it received, e.g.
    /// <c>dranetro://delivery/connections/{id}/auth?code=&state=</c>.
    /// On success the returned connection replaces the list entry and
    /// <see cref="SignInCompleted"/> latches for the view.
    /// </summary>
    public async Task CompleteSignInAsync(string completion)
    {
        ActionError = null;
        var result = await _delivery.CompleteSignInAsync(completion);
        if (result.IsSuccess && result.Data is not null)
        {
            // This flag is never set back to false in this class, so it stays true after the first
            // successful sign-in.
            SignInCompleted = true;
            Replace(result.Data);
        }
        else
        {
            ActionError = result.ErrorMessage;
        }
    }

    // ------------------------------------------------------------------
    // Simulator lab (provider code 99)
    // ------------------------------------------------------------------

    public bool CanSimulate(DeliveryConnectionDto connection) =>
        connection.Provider == DeliveryProvider.Simulator && connection.IsEnabled;

    /// <summary>Asks the backend to run a simulated order on this connection.</summary>
    public async Task SimulateOrderAsync(DeliveryConnectionDto connection)
    {
        await RunAsync(connection.Id, async () =>
        {
            var result = await _delivery.SimulateOrderAsync(connection.Id);
            return (result.IsSuccess, result.ErrorMessage);
        });
    }

    // ------------------------------------------------------------------
    // Actions
    // ------------------------------------------------------------------

    public async Task SetEnabledAsync(DeliveryConnectionDto connection, bool enabled) =>
        await RunAsync(connection.Id, async () =>
        {
            var result = await _delivery.SetConnectionEnabledAsync(connection.Id, enabled);
            if (result.IsSuccess && result.Data is not null)
                Replace(result.Data);
            return (result.IsSuccess, result.ErrorMessage);
        });

    public async Task TestAsync(DeliveryConnectionDto connection) =>
        await RunAsync(connection.Id, async () =>
        {
            var result = await _delivery.TestConnectionAsync(connection.Id);
            if (result.IsSuccess && result.Data is not null)
                TestResults[connection.Id] = result.Data;
            // Reload the list so LastTestedAt/LastTestError reflect the audit.
            var reloaded = await _delivery.GetConnectionsAsync();
            if (reloaded.IsSuccess && reloaded.Data is not null)
                Connections = reloaded.Data;
            return (result.IsSuccess, result.ErrorMessage);
        });

    // ------------------------------------------------------------------
    // State / actions
    // ------------------------------------------------------------------

    /// <summary>Pending action per connection id — disables that card's buttons while a call is in flight.</summary>
    private readonly HashSet<Guid> _busy = [];

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        // The three requests run one after another. A failed modifier load does not fail the page;
        // it just leaves the fee choices empty.
        var providersResult = await _delivery.GetProvidersAsync();
        var connectionsResult = await _delivery.GetConnectionsAsync();
        var modifiersResult = await _modifiers.GetAllAsync();
        if (providersResult.IsSuccess && connectionsResult.IsSuccess)
        {
            Providers = providersResult.Data ?? [];
            Connections = connectionsResult.Data ?? [];
            // The fee modifier ids already used by connections are passed along, likely so that
            // lines in use can still be shown as choices.
            FeeModifierChoices = ServiceModifiers.ChargeLineChoices(
                modifiersResult.Data ?? [],
                Connections.Select(c => c.FeeModifierId).ToArray());
        }
        else
        {
            // When both requests fail, the providers error is shown. If both messages are null,
            // Error stays null even though nothing was loaded.
            Error = providersResult.ErrorMessage ?? connectionsResult.ErrorMessage;
        }
        IsLoading = false;
    }

    /// <summary>
    /// Runs a provider call with the connection's buttons disabled for its duration.
    /// Re-entrant calls for the same connection are ignored. Surfaces failures via
    /// <see cref="ActionError"/> without discarding the loaded list.
    /// </summary>
    private async Task RunAsync(Guid id, Func<Task<(bool Success, string? Error)>> action)
    {
        // HashSet.Add returns false when the id is already in the set, so a second click on the
        // same connection during a call does nothing. Calls on other connections still run side by
        // side.
        if (!_busy.Add(id))
            return;
        ActionError = null;
        // An empty property name tells bindings that every property changed, so IsBusy(id), which
        // has no property of its own, is read again and the card's buttons turn off while the call
        // runs.
        OnPropertyChanged(string.Empty);   // notifies all properties
        var (success, error) = await action();
        // The id leaves the busy set before the error is stored, and the second full notification
        // turns the card's buttons back on. If the action throws, these lines are skipped and the
        // id stays in the set.
        _busy.Remove(id);
        if (!success)
            ActionError = error;
        OnPropertyChanged(string.Empty);
    }

    private void Replace(DeliveryConnectionDto updated)
    {
        // Works on a copy and assigns it back, for the same reason: the view sees a new list. A
        // connection not in the list yet, such as one just created, is added at the end.
        var list = Connections.ToList();
        var index = list.FindIndex(c => c.Id == updated.Id);
        if (index >= 0)
            list[index] = updated;
        else
            list.Add(updated);
        Connections = list;
    }
}
