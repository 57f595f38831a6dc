/*
 * Returns the receipt header and footer for the current organization without waiting on the
 * network, except for a short wait when nothing is cached yet. GetAsync reads an in-memory copy
 * under _gate, loading it from local storage whenever the organization key changes, and starts one
 * background RefreshAsync when that copy is stale and no fetch ran recently. RefreshAsync fetches
 * settings from a scoped PrinterService, writes them to storage and then to memory if the
 * organization has not changed meanwhile. Map and Blocks turn the settings into a PrintLayout,
 * dropping blank blocks and empty sections.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;
using DraneTro.PrintAgent.Models;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Supplies the receipt header and footer for mobile printing, per organization.
///
/// Shape, and why:
/// <list type="bullet">
///   <item>
///     <term>Cache first, then refresh.</term>
///     <description>The settings are read from the local store immediately — the API
///       must never sit between the cashier and the printer. A cached copy alone
///       would freeze the branding the moment it was first fetched, so a genuine
///       refresh runs behind the read.</description>
///   </item>
///   <item>
///     <term>A failure is not an error here.</term>
///     <description>A print with no available print settings falls back to no header, no footer.
///       Nothing blocks on this beyond a short wait for the very first fetch.</description>
///   </item>
///   <item>
///     <term>Single-flight and throttled.</term>
///     <description>Many jobs can arrive at once; they share one request. A fetched copy
///       counts as fresh for a while, and a failed fetch is retried only after a pause.</description>
///   </item>
/// </list>
/// </summary>
public sealed class PrintLayoutSource : IPrintLayoutSource
{
    /// <summary>
    /// Schema version of the cached blob. Bumped together with <see cref="DraneTro.Contracts.Printer.OrgPrintSettingsDto"/>
    /// when the contract changes incompatibly, so an upgrade reads as a miss rather than
    /// a failed deserialization.
    /// </summary>
    private const int SchemaVersion = 1;

    private const string KeyPrefix = "po_print_layout";

    private static readonly System.TimeSpan FirstFetchTimeout = System.TimeSpan.FromSeconds(3);
    private static readonly System.TimeSpan FreshFor = System.TimeSpan.FromMinutes(5);
    private static readonly System.TimeSpan RetryAfter = System.TimeSpan.FromSeconds(30);
    /// <summary>
    /// Web defaults plus enums written as names; the same options serialize in RefreshAsync and
    /// deserialize in ReadCached, so a stored copy reads back in the same form.
    /// </summary>
    private static readonly System.Text.Json.JsonSerializerOptions JsonOpts = new System.Text.Json.JsonSerializerOptions(System.Text.Json.JsonSerializerDefaults.Web)
    {
        Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
    };

    private IServiceScopeFactory _scopes;
    private IProfileService _profile;
    private DraneTro.Lib.Services.IStorageService _storage;
    private Microsoft.Extensions.Logging.ILogger<PrintLayoutSource> _logger;

    /// <summary>
    /// Guards every field below, which GetAsync and the background refresh both read and write.
    /// </summary>
    private readonly object _gate = new object();
    private string _memoKey;
    private DraneTro.Contracts.Printer.OrgPrintSettingsDto _memo;
    /// <summary>
    /// MinValue makes the first staleness check pass, so the first GetAsync for a key always starts
    /// a fetch.
    /// </summary>
    private System.DateTime _fetchedAtUtc = System.DateTime.MinValue;
    private System.DateTime _attemptedAtUtc = System.DateTime.MinValue;
    /// <summary>
    /// The refresh in flight for the current key, or null; this is what keeps concurrent callers to
    /// one request.
    /// </summary>
    private System.Threading.Tasks.Task _refresh;

    public PrintLayoutSource(IServiceScopeFactory scopes, IProfileService profile, DraneTro.Lib.Services.IStorageService storage, Microsoft.Extensions.Logging.ILogger<PrintLayoutSource> logger)
    {
        _scopes = scopes;
        _profile = profile;
        _storage = storage;
        _logger = logger;
    }
    private string StorageKey
    {
        get
        {
            // Scoped by schema version and organization, so each organization has its own cached
            // copy and a version bump starts from a miss.
            return $"{KeyPrefix}_v{SchemaVersion}_{_profile.OrganizationSlug}";
        }
    }
    public async System.Threading.Tasks.Task<PrintLayout> GetAsync(System.Threading.CancellationToken ct = default)
    {
        try
        {
            System.String key = StorageKey;
            System.Threading.Tasks.Task refresh = null;
            DraneTro.Contracts.Printer.OrgPrintSettingsDto settings;
            lock (_gate)
            {
                // Organization switch: memory is reloaded from that organization's stored copy and
                // all timing is reset, so a fetch starts at once; a refresh still running for the
                // old key finds the key changed and leaves memory alone.
                if (_memoKey != key)
                {
                    _memoKey = key;
                    _memo = ReadCached(key);
                    _fetchedAtUtc = System.DateTime.MinValue;
                    _attemptedAtUtc = System.DateTime.MinValue;
                    _refresh = null;
                }
                settings = _memo;
                System.DateTime now = System.DateTime.UtcNow;
                // Example: last success at 10:00:00 and last attempt at 10:05:50; at 10:06:00 the
                // copy is stale (6 min > 5) but the attempt was 10 s ago (< 30), so no fetch.
                // After a failure _fetchedAtUtc stays old, so attempts repeat every 30 s.
                if (_refresh == null && now - _fetchedAtUtc > FreshFor && now - _attemptedAtUtc > RetryAfter)
                {
                    _attemptedAtUtc = now;
                    // Task.Run keeps all of RefreshAsync, including its own lock on _gate, from
                    // running on this thread before _refresh is assigned.
                    _refresh = refresh = System.Threading.Tasks.Task.Run(() =>
                    {
                        return RefreshAsync(key);
                    });
                }
            }
            // Only a caller with nothing cached, that also started the fetch, waits; everyone else
            // returns the cached copy or None at once.
            if ((System.Object)settings == null && refresh != null)
            {
                // WhenAny does not throw, so the fetch timing out, failing or the token being
                // cancelled all just end the wait; the fetch itself keeps running.
                await System.Threading.Tasks.Task.WhenAny(refresh, System.Threading.Tasks.Task.Delay(FirstFetchTimeout, ct));
                lock (_gate)
                {
                    // If the organization changed during the wait, the fetched value belongs to
                    // another key and is not used.
                    settings = _memoKey == key ? _memo : null;
                }
            }
            return (System.Object)settings == null ? PrintLayout.None : Map(settings);
        }
        catch (System.Exception ex) when (!(ex is System.OperationCanceledException))
        {
            // Every failure except cancellation ends as a plain receipt with no header and footer;
            // cancellation passes through to the caller.
            Microsoft.Extensions.Logging.LoggerExtensions.LogWarning(_logger, ex, "Print layout could not be prepared; printing without header and footer", System.Array.Empty<System.Object>());
            return PrintLayout.None;
        }
    }
    private async System.Threading.Tasks.Task RefreshAsync(System.String key)
    {
        try
        {
            using Microsoft.Extensions.DependencyInjection.IServiceScope scope = _scopes.CreateScope();
            DraneTro.Api.Core.ApiResult<DraneTro.Contracts.Printer.OrgPrintSettingsDto> result = await scope.ServiceProvider.GetRequiredService<DraneTro.Api.Services.PrinterService>().GetSettingsAsync();
            // A failed or empty response leaves memory and storage untouched and _fetchedAtUtc
            // unchanged, so the next try waits for RetryAfter.
            if (!(result.IsSuccess) || (System.Object)(result.Data) == null)
            {
                return;
            }
            // Storage is written even if the organization has since changed, because the key
            // passed in still names the right entry.
            _storage.SetString(key, System.Text.Json.JsonSerializer.Serialize(result.Data, JsonOpts));
            lock (_gate)
            {
                // A newer key means this result is stale for memory; the finally block still runs.
                if (_memoKey != key)
                {
                    return;
                }
                _memo = result.Data;
                _fetchedAtUtc = System.DateTime.UtcNow;
            }
        }
        catch (System.Exception ex)
        {
            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(_logger, "Print layout unavailable from the server: {Message}", ex.Message);
        }
        finally
        {
            lock (_gate)
            {
                // After a switch, GetAsync has already cleared _refresh and may have stored a
                // newer fetch there, which must not be cleared by this older one.
                if (_memoKey == key)
                {
                    _refresh = null;
                }
            }
        }
    }
    private DraneTro.Contracts.Printer.OrgPrintSettingsDto ReadCached(System.String key)
    {
        // A missing or blank value is a miss and returns null, the same as an unreadable one.
        System.String raw = _storage.GetString(key, null);
        if (System.String.IsNullOrWhiteSpace(raw))
        {
            return null;
        }
        try
        {
            return System.Text.Json.JsonSerializer.Deserialize<DraneTro.Contracts.Printer.OrgPrintSettingsDto>(raw, JsonOpts);
        }
        catch
        {
            // An unreadable cached copy counts as a miss.
            return null;
        }
    }
    private static PrintLayout Map(DraneTro.Contracts.Printer.OrgPrintSettingsDto settings)
    {
        System.Collections.Generic.List<DraneTro.PrintAgent.Models.FooterBlock> headerBlocks = Blocks(settings.HeaderBlocks);
        System.Collections.Generic.List<DraneTro.PrintAgent.Models.FooterBlock> orderBlocks = Blocks(settings.OrderFooterBlocks);
        System.Collections.Generic.List<DraneTro.PrintAgent.Models.FooterBlock> blocks = Blocks(settings.FooterBlocks);
        DraneTro.PrintAgent.Models.OrgPrintProfile header;
        // A header is built only when at least one non-blank header block exists.
        if (headerBlocks is not null)
        {
            header = new DraneTro.PrintAgent.Models.OrgPrintProfile();
            header.HeaderBlocks = headerBlocks;
        }
        else
        {
            header = null;
        }
        DraneTro.PrintAgent.Models.PrintFooter footer;
        // A footer exists when either list does; the other list may then be null.
        if (orderBlocks is not null || blocks is not null)
        {
            footer = new DraneTro.PrintAgent.Models.PrintFooter();
            footer.OrderFooterBlocks = orderBlocks;
            footer.FooterBlocks = blocks;
        }
        else
        {
            footer = null;
        }
        return new PrintLayout(header, footer);
    }
    private static System.Collections.Generic.List<DraneTro.PrintAgent.Models.FooterBlock> Blocks(DraneTro.Contracts.Printer.ReceiptFooterBlockDto[] blocks)
    {
        // Null arrays count as empty, and blocks with blank text are dropped before mapping.
        System.Collections.Generic.List<DraneTro.PrintAgent.Models.FooterBlock> mapped = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(blocks ?? System.Array.Empty<DraneTro.Contracts.Printer.ReceiptFooterBlockDto>(), (DraneTro.Contracts.Printer.ReceiptFooterBlockDto b) =>
        {
            return !(System.String.IsNullOrWhiteSpace(b.Text));
        }), (DraneTro.Contracts.Printer.ReceiptFooterBlockDto b) =>
        {
            var block = new DraneTro.PrintAgent.Models.FooterBlock();
            block.Text = b.Text;
            DraneTro.PrintAgent.Models.FooterBlockAlignment alignment;
            DraneTro.PrintAgent.Models.FooterBlockFontSize fontSize;
            DraneTro.Contracts.Printer.FooterBlockAlignment sourceAlignment = b.Alignment;
            // Alignment and font size are matched by enum name between the contract and
            // print-agent types; a name with no counterpart falls back to Center or Normal.
            block.Alignment = System.Enum.TryParse(sourceAlignment.ToString(), out alignment) ? alignment : DraneTro.PrintAgent.Models.FooterBlockAlignment.Center;
            DraneTro.Contracts.Printer.FooterBlockFontSize sourceFontSize = b.FontSize;
            block.FontSize = System.Enum.TryParse(sourceFontSize.ToString(), out fontSize) ? fontSize : DraneTro.PrintAgent.Models.FooterBlockFontSize.Normal;
            return block;
        }));
        // An empty result becomes null so Map treats that section as absent rather than printing
        // an empty one.
        if (mapped.Count <= 0)
        {
            return null;
        }
        return mapped;
    }
}
