/*
 * Keeps orders taken while offline in a local SQLite table and later replays them to the server
 * through the order service. EnqueueAsync writes a Pending row keyed by the request's client id.
 * DrainAsync reads the rows through GetAllAsync, filters them with OutboxDrainRule and sends them
 * oldest first, one at a time. SendAsync calls create, then submit, and records the outcome as
 * Synced, Rejected or one more attempt. Each operation opens its own connection through
 * OpenConnection, which first makes sure the table exists, and Changed is raised after an enqueue,
 * a discard, or a drain that altered a row.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Offline;

namespace DraneTro.Mobile.Infrastructure.Services.Offline;

public sealed class OrderOutbox : IOrderOutbox, IDisposable
{
    /// <summary>
    /// The file sits in the directory passed to the constructor; the constructor only builds the
    /// path, and SQLite creates the file on the first open.
    /// </summary>
    private const string DatabaseFileName = "dranetro-outbox.db";
    /// <summary>
    /// Every query goes through Table, so raising this points all reads and writes at a new table,
    /// OutboxOrders_v2, and rows left in the old table are no longer read.
    /// </summary>
    private const int SchemaVersion = 1;

    /// <summary>
    /// Web defaults write camelCase names and read them case-insensitively, and the converter
    /// stores enums as names; Read deserializes RequestJson with these same options.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() },
    };

    /// <summary>
    /// Used only by SendAsync, which creates each queued order and then submits it.
    /// </summary>
    private readonly OrderService _orders;
    private readonly ILogger<OrderOutbox> _logger;
    // One drain at a time: stacked retries draining the same rows in parallel
    // would send each order to the server more than once.
    private readonly SemaphoreSlim _drainGate = new(1, 1);

    // Who is signed in. A queued order records it so a drain can tell whose
    // work it is. Null when unknown.
    private readonly Func<string?> _currentStaffId;
    /// <summary>
    /// Read the same way as the staff id; its value is stored in OrganizationSlug and handed to the
    /// drain rule.
    /// </summary>
    private readonly Func<string?> _currentOrganization;

    /// <summary>
    /// Each operation opens a fresh connection with this string, so no connection is kept between
    /// calls.
    /// </summary>
    private readonly string _connectionString;
    private readonly Lock _initGate = new();
    /// <summary>
    /// Set only after the table and both added columns exist; it is checked once outside the lock
    /// and again inside it.
    /// </summary>
    private bool _initialized;

    public event Action? Changed;

    /// <summary>
    /// Always true here, so callers treat this outbox as available.
    /// </summary>
    public bool IsEnabled => true;

    public OrderOutbox(
        OrderService orders,
        ILogger<OrderOutbox> logger,
        string databaseDirectory,
        Func<string?>? currentStaffId = null,
        Func<string?>? currentOrganization = null)
    {
        _orders = orders;
        // Missing delegates become ones that return null, so later calls need no null check and
        // the rows simply store NULL.
        _currentStaffId = currentStaffId ?? (() => null);
        _currentOrganization = currentOrganization ?? (() => null);
        _logger = logger;

        var builder = new SqliteConnectionStringBuilder
        {
            DataSource = Path.Combine(databaseDirectory, DatabaseFileName),
        };
        _connectionString = builder.ToString();
    }

    /// <summary>
    /// The caller owns and disposes the returned connection; the schema check runs first, on a
    /// separate connection of its own.
    /// </summary>
    private SqliteConnection OpenConnection()
    {
        EnsureSchema();
        var connection = new SqliteConnection(_connectionString);
        connection.Open();
        return connection;
    }

    // The schema is created once per process; the table name carries the
    // version of the rows.
    private void EnsureSchema()
    {
        if (_initialized) return;
        lock (_initGate)
        {
            // Checked again under the lock because another thread may have finished the setup
            // while this one waited.
            if (_initialized) return;

            using var connection = new SqliteConnection(_connectionString);
            connection.Open();

            using var command = connection.CreateCommand();
            command.CommandText = $"""
                CREATE TABLE IF NOT EXISTS OutboxOrders_v{SchemaVersion} (
                    ClientRequestId   TEXT    PRIMARY KEY,
                    LocalNumber       TEXT    NOT NULL,
                    RequestJson       TEXT    NOT NULL,
                    LocallyPrinted    INTEGER NOT NULL,
                    CreatedAtUtc      TEXT    NOT NULL,
                    State             INTEGER NOT NULL,
                    AttemptCount      INTEGER NOT NULL DEFAULT 0,
                    LastError         TEXT    NULL,
                    ServerOrderNumber INTEGER NULL
                );
                CREATE INDEX IF NOT EXISTS IX_OutboxOrders_State
                    ON OutboxOrders_v{SchemaVersion} (State, CreatedAtUtc);
                """;
            // IF NOT EXISTS makes this harmless when the table is already on disk from an earlier
            // run.
            command.ExecuteNonQuery();

            // Older builds did not record whose order this was, and their rows
            // may still be on the device. Adding the columns in place keeps
            // those rows readable and draining.
            AddColumnIfMissing(connection, "TakenByStaffId");
            AddColumnIfMissing(connection, "OrganizationSlug");

            // If any statement above throws, the flag stays false and the next OpenConnection
            // tries the whole setup again.
            _initialized = true;
        }
    }

    /// <summary>
    /// With SchemaVersion 1 this yields "OutboxOrders_v1".
    /// </summary>
    private static string Table => $"OutboxOrders_v{SchemaVersion}";

    private static void AddColumnIfMissing(SqliteConnection connection, string column)
    {
        using var exists = connection.CreateCommand();
        // Only the constant table name is concatenated into the SQL; the column name is passed as
        // a parameter.
        exists.CommandText =
            "SELECT COUNT(*) FROM pragma_table_info('"
            + Table + "') WHERE name = $column;";
        exists.Parameters.AddWithValue("$column", column);

        if (Convert.ToInt32(exists.ExecuteScalar()) > 0) return;

        using var add = connection.CreateCommand();
        // Nullable and without a default, so the rows written before this
        // column existed still read back as they did.
        add.CommandText = $"ALTER TABLE {Table} ADD COLUMN {column} TEXT NULL;";
        add.ExecuteNonQuery();
    }

    /// <summary>
    /// Database failures never escape; they come back as a false result carrying the exception
    /// message.
    /// </summary>
    public async Task<OutboxEnqueueResult> EnqueueAsync(
        CreateOrderRequest request,
        string localNumber,
        Contracts.Printer.LocallyPrintedDocuments locallyPrinted)
    {
        // Every queued order carries an id, so a retry the server already
        // committed is recognised instead of double-charging the customer.
        var withId = request with { ClientRequestId = request.ClientRequestId ?? Guid.NewGuid() };

        try
        {
            await using var connection = OpenConnection();
            await using var command = connection.CreateCommand();
            // INSERT OR REPLACE on the primary key means enqueueing the same ClientRequestId twice
            // overwrites the row, resetting it to Pending with zero attempts, rather than adding a
            // second one.
            command.CommandText =
                $"""
                INSERT OR REPLACE INTO {Table}
                    (ClientRequestId, LocalNumber, RequestJson, LocallyPrinted, CreatedAtUtc, State, AttemptCount, LastError, ServerOrderNumber, TakenByStaffId, OrganizationSlug)
                VALUES ($id, $number, $json, $printed, $created, $state, 0, NULL, NULL, $taker, $org);
                """;
            // The id cannot be null after the ?? above, so the ! always holds.
            command.Parameters.AddWithValue("$id", withId.ClientRequestId!.Value.ToString());
            command.Parameters.AddWithValue("$number", localNumber);
            // The stored JSON contains the id too, so a drain sends the same id that keys the row.
            command.Parameters.AddWithValue("$json", JsonSerializer.Serialize(withId, JsonOpts));
            command.Parameters.AddWithValue("$printed", (int)locallyPrinted);
            // The "O" format keeps the UTC marker and has a fixed width, so sorting this text
            // column also sorts by time, and Read can parse it back as UTC.
            command.Parameters.AddWithValue("$created", DateTime.UtcNow.ToString("O"));
            command.Parameters.AddWithValue("$state", (int)OutboxOrderState.Pending);
            // DBNull when nobody is known; the columns are nullable.
            command.Parameters.AddWithValue("$taker", (object?)_currentStaffId() ?? DBNull.Value);
            command.Parameters.AddWithValue("$org", (object?)_currentOrganization() ?? DBNull.Value);

            await command.ExecuteNonQueryAsync();

            _logger.LogInformation("Order {Number} queued offline ({Id})", localNumber, withId.ClientRequestId);
            // Raised only after the row is written, so listeners that reread the outbox see the
            // new order.
            Changed?.Invoke();
            return new OutboxEnqueueResult(true, localNumber);
        }
        catch (Exception ex)
        {
            // An order that cannot be queued is lost outright.
            _logger.LogError(ex, "Could not queue order {Number} — it is lost", localNumber);
            return new OutboxEnqueueResult(false, localNumber, ex.Message);
        }
    }

    /// <summary>
    /// Only Pending rows count; Synced and Rejected ones are left out.
    /// </summary>
    public async Task<int> PendingCountAsync()
    {
        try
        {
            await using var connection = OpenConnection();
            await using var command = connection.CreateCommand();
            command.CommandText = $"SELECT COUNT(*) FROM {Table} WHERE State = $state;";
            command.Parameters.AddWithValue("$state", (int)OutboxOrderState.Pending);
            var value = await command.ExecuteScalarAsync();
            return Convert.ToInt32(value);
        }
        catch (Exception ex)
        {
            // A count that cannot be read is reported as empty.
            _logger.LogError(ex, "Could not count queued orders");
            return 0;
        }
    }

    public async Task<IReadOnlyList<OutboxOrder>> GetAllAsync()
    {
        try
        {
            await using var connection = OpenConnection();
            await using var command = connection.CreateCommand();
            // Newest first, the order in which rows are listed; DrainAsync re-sorts them.
            command.CommandText = $"SELECT * FROM {Table} ORDER BY CreatedAtUtc DESC;";

            var result = new List<OutboxOrder>();
            await using (var reader = await command.ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    // Rows that Read cannot parse stay in the table but are left out of the list.
                    var order = Read(reader);
                    if (order != null) result.Add(order);
                }
            }

            // A sent order only needs to live long enough to see it reached the
            // server; once the day it was delivered on is over, keeping its row
            // serves nobody. Clearing them happens here, where the rows are
            // already in hand, rather than on a schedule of its own.
            var stale = result.Where(IsSentBeforeToday).ToList();
            foreach (var order in stale)
                await DeleteAsync(connection, order.ClientRequestId);

            // The stale list holds the same instances, so Except removes exactly them; for
            // example, a row synced yesterday plus a pending row returns only the pending one.
            return stale.Count == 0 ? result : [.. result.Except(stale)];
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Could not read the outbox");
            // An empty list here means a drain that follows finds nothing to send.
            return Array.Empty<OutboxOrder>();
        }
    }

    /// <summary>
    /// Unlike the other operations there is no catch, so a database error reaches the caller and
    /// Changed is not raised.
    /// </summary>
    public async Task DiscardAsync(Guid clientRequestId)
    {
        await using (var connection = OpenConnection())
        {
            await DeleteAsync(connection, clientRequestId);
        }

        Changed?.Invoke();
    }

    /// <summary>
    /// Deletes by key; no matching row is not an error.
    /// </summary>
    private static async Task DeleteAsync(SqliteConnection connection, Guid clientRequestId)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = $"DELETE FROM {Table} WHERE ClientRequestId = $id;";
        command.Parameters.AddWithValue("$id", clientRequestId.ToString());
        await command.ExecuteNonQueryAsync();
    }

    // "Today" is counted in local time, where the cashier is, not in UTC.
    private static bool IsSentBeforeToday(OutboxOrder order)
        => order.State == OutboxOrderState.Synced
        && order.CreatedAtUtc.ToLocalTime().Date < DateTime.Now.Date;

    /// <summary>
    /// WaitAsync(0) returns false at once if a drain holds the gate, so an automatic call gives up,
    /// while a call with includeOthers waits its turn.
    /// </summary>
    public async Task DrainAsync(bool includeOthers = false, CancellationToken ct = default)
    {
        // An automatic drain must not queue up behind one already running.
        // A manual one waits.
        if (includeOthers)
            await _drainGate.WaitAsync(ct);
        else if (!await _drainGate.WaitAsync(0, ct))
            return;
        try
        {
            // Read once per drain rather than per row, so every row consults
            // the same answer.
            var current = _currentStaffId();
            var organization = _currentOrganization();

            // GetAllAsync also clears stale sent rows, and its newest-first order is reversed here
            // so orders reach the server in the order they were taken.
            var pending = (await GetAllAsync())
                .Where(o => OutboxDrainRule.Sends(o, current, organization, includeOthers))
                .OrderBy(o => o.CreatedAtUtc)
                .ToList();

            // Returning inside the try still runs the finally block, so the gate is released.
            if (pending.Count == 0) return;

            _logger.LogInformation("Draining {Count} queued order(s)", pending.Count);

            var changed = false;
            foreach (var order in pending)
            {
                // Cancellation is checked only between orders; the service calls in SendAsync are
                // not given the token.
                ct.ThrowIfCancellationRequested();

                var (rowChanged, stopDraining) = await SendAsync(order, ct);
                changed |= rowChanged;

                if (stopDraining)
                    break; // server unreachable — try again on the next trigger
            }

            // One Changed event per drain, however many rows changed.
            if (changed) Changed?.Invoke();
        }
        catch (OperationCanceledException)
        {
            /* app closing */
        }
        catch (Exception ex)
        {
            // Nothing awaits a drain, so a failure is logged here rather than lost.
            _logger.LogError(ex, "Drain failed");
        }
        finally
        {
            // The waits sit before the try, so a cancelled wait throws before reaching this and
            // never releases a gate it does not hold.
            _drainGate.Release();
        }
    }

    // Returns (rowChanged, stopDraining).
    private async Task<(bool RowChanged, bool StopDraining)> SendAsync(OutboxOrder order, CancellationToken ct)
    {
        // The request carries the ClientRequestId stored at enqueue, so every retry sends the same
        // id.
        var created = await _orders.CreateAsync(order.Request);

        if (!created.IsSuccess || created.Data is null)
        {
            // Down or timed out: leave the row untouched so idempotency stops
            // the eventual retry from charging twice.
            if (created.ErrorCode == Contracts.Common.ErrorCode.NetworkUnreachable)
            {
                _logger.LogInformation("Order {Number} still cannot reach the server", order.LocalNumber);
                // Returning stop with no change leaves this row Pending and halts the drain, so
                // later orders also wait rather than overtake it.
                return (false, true);
            }

            // The server is up but could not reach a service it depends on.
            if (created.ErrorCode == Contracts.Common.ErrorCode.DependencyUnavailable)
            {
                _logger.LogInformation("Order {Number} waits: the server could not reach a service it needs", order.LocalNumber);
                return (false, true);
            }

            // Refused permanently — retrying forever would never succeed.
            _logger.LogWarning("Order {Number} was rejected: {Error}", order.LocalNumber, created.ErrorMessage);
            // Rejected rows no longer count as pending and are never cleared by the daily cleanup;
            // only DiscardAsync removes them.
            await MarkRejectedAsync(order.ClientRequestId, created.ErrorMessage ?? "Rejected");
            return (true, false);
        }

        // Submit only after creation succeeded.
        var submitted = await _orders.SubmitAsync(created.Data.Id, order.LocallyPrinted);
        if (!submitted.IsSuccess)
        {
            if (submitted.ErrorCode == Contracts.Common.ErrorCode.NetworkUnreachable)
                return (false, true);

            _logger.LogWarning("Order {Number} was created but not submitted: {Error}",
                order.LocalNumber, submitted.ErrorMessage);
            // The row stays Pending with one more attempt, so the next drain retries from create,
            // while this drain goes on to the next order.
            await RecordAttemptAsync(order.ClientRequestId, submitted.ErrorMessage ?? "Submit failed");
            return (true, false);
        }

        // Stores the server's order number and clears any error left by earlier attempts.
        await MarkSyncedAsync(order.ClientRequestId, created.Data.OrderNumber);
        _logger.LogInformation("Order {Local} synced as #{Server}", order.LocalNumber, created.Data.OrderNumber);
        return (true, false);
    }

    private async Task MarkSyncedAsync(Guid id, int serverOrderNumber)
    {
        await using var connection = OpenConnection();
        await using var command = connection.CreateCommand();
        command.CommandText =
            $"""
            UPDATE {Table}
               SET State = $state, ServerOrderNumber = $number, LastError = NULL
             WHERE ClientRequestId = $id;
            """;
        command.Parameters.AddWithValue("$state", (int)OutboxOrderState.Synced);
        command.Parameters.AddWithValue("$number", serverOrderNumber);
        command.Parameters.AddWithValue("$id", id.ToString());
        await command.ExecuteNonQueryAsync();
    }

    /// <summary>
    /// Each of these updates opens its own connection and matches the row by its id text, as
    /// written at enqueue.
    /// </summary>
    private async Task MarkRejectedAsync(Guid id, string error)
    {
        await using var connection = OpenConnection();
        await using var command = connection.CreateCommand();
        command.CommandText =
            $"""
            UPDATE {Table}
               SET State = $state, LastError = $error, AttemptCount = AttemptCount + 1
             WHERE ClientRequestId = $id;
            """;
        command.Parameters.AddWithValue("$state", (int)OutboxOrderState.Rejected);
        command.Parameters.AddWithValue("$error", error);
        command.Parameters.AddWithValue("$id", id.ToString());
        await command.ExecuteNonQueryAsync();
    }

    /// <summary>
    /// Leaves State unchanged, unlike MarkRejectedAsync.
    /// </summary>
    private async Task RecordAttemptAsync(Guid id, string error)
    {
        await using var connection = OpenConnection();
        await using var command = connection.CreateCommand();
        command.CommandText =
            $"""
            UPDATE {Table}
               SET LastError = $error, AttemptCount = AttemptCount + 1
             WHERE ClientRequestId = $id;
            """;
        command.Parameters.AddWithValue("$error", error);
        command.Parameters.AddWithValue("$id", id.ToString());
        await command.ExecuteNonQueryAsync();
    }

    private OutboxOrder? Read(SqliteDataReader reader)
    {
        try
        {
            var json = reader.GetString(reader.GetOrdinal("RequestJson"));
            var request = JsonSerializer.Deserialize<CreateOrderRequest>(json, JsonOpts);
            // JSON holding the literal null deserializes to null, and that row is skipped.
            if (request == null) return null;

            // Ordinals of the nullable columns are looked up once because each is used twice, for
            // the null check and the read.
            var serverOrderNumber = reader.GetOrdinal("ServerOrderNumber");
            var lastError = reader.GetOrdinal("LastError");

            var takenByStaffId = reader.GetOrdinal("TakenByStaffId");
            var organizationSlug = reader.GetOrdinal("OrganizationSlug");

            return new OutboxOrder(
                ClientRequestId: Guid.Parse(reader.GetString(reader.GetOrdinal("ClientRequestId"))),
                LocalNumber: reader.GetString(reader.GetOrdinal("LocalNumber")),
                Request: request,
                LocallyPrinted: (Contracts.Printer.LocallyPrintedDocuments)reader.GetInt32(reader.GetOrdinal("LocallyPrinted")),
                CreatedAtUtc: DateTime.Parse(
                    reader.GetString(reader.GetOrdinal("CreatedAtUtc")),
                    null, DateTimeStyles.RoundtripKind),
                State: (OutboxOrderState)reader.GetInt32(reader.GetOrdinal("State")),
                AttemptCount: reader.GetInt32(reader.GetOrdinal("AttemptCount")),
                LastError: reader.IsDBNull(lastError) ? null : reader.GetString(lastError),
                ServerOrderNumber: reader.IsDBNull(serverOrderNumber) ? null : reader.GetInt32(serverOrderNumber),
                TakenByStaffId: reader.IsDBNull(takenByStaffId) ? null : reader.GetString(takenByStaffId),
                OrganizationSlug: reader.IsDBNull(organizationSlug) ? null : reader.GetString(organizationSlug));
        }
        catch (Exception ex)
        {
            // Any bad value, such as an unparseable id or date, skips only this row instead of
            // failing the whole read.
            _logger.LogError(ex, "Skipping an unreadable outbox row");
            return null;
        }
    }

    /// <summary>
    /// Only the gate needs disposing; connections are opened and disposed per operation.
    /// </summary>
    public void Dispose() => _drainGate.Dispose();
}
