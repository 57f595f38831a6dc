/*
 * Keeps a per-device record of each fiscal print attempt in a standalone SQLite file, one row per
 * attempt, moving it from Printing to Printed, Failed, Unknown or Reported. Callers start an
 * attempt with BeginAsync, then record each outcome with the Mark methods, which all go through
 * SetStateAsync. GetOpenAsync lets a caller find an unfinished or unreported attempt for an order
 * before starting another. Every public method opens its own connection through Open, which
 * creates the schema and prunes old finished rows on first use. Writes are serialized through one
 * semaphore; reads are not.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using DraneTro.Core.Services.Printing;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// The device-local, append-then-update fiscal journal, kept in its own database file rather
/// than the app cache: an app-cache wipe must never be able to silently forget that a fiscal
/// receipt was printed.
/// </summary>
public sealed class SqliteFiscalJournal : IFiscalJournal
{
    private const string DatabaseFileName = "dranetro-fiscal-journal.db";

    /// <summary>
    /// Schema version baked into the table name: <c>CREATE TABLE IF NOT EXISTS</c> never alters
    /// an existing table, so a changed definition needs a fresh name.
    /// </summary>
    private const int SchemaVersion = 1;
    private static string Table => $"FiscalAttempts_v{SchemaVersion}";

    // Fiscal records are forensic evidence. Keep finished (failed or reported) rows for
    // thirty days rather than pruning them as soon as they're done.
    private static readonly TimeSpan KeepFinished = TimeSpan.FromDays(30);

    private readonly ILogger<SqliteFiscalJournal> _logger;
    private readonly string _connectionString;
    /// <summary>
    /// Lets only one insert or update run at a time within this instance, across async callers.
    /// </summary>
    private readonly SemaphoreSlim _writeGate = new(1, 1);
    /// <summary>
    /// Guards the one-time schema setup; together with _initialized it gives a double-checked lock.
    /// </summary>
    private readonly Lock _initGate = new();
    private bool _initialized;

    public SqliteFiscalJournal(ILogger<SqliteFiscalJournal> logger, string databaseDirectory)
    {
        _logger = logger;
        // The file lives under the directory the caller supplies, so its survival depends on that
        // directory and not on the app cache.
        var builder = new SqliteConnectionStringBuilder { DataSource = Path.Combine(databaseDirectory, DatabaseFileName) };
        _connectionString = builder.ToString();
    }

    /// <summary>
    /// Each call gets a new connection that the caller disposes; the schema check runs first so no
    /// query can hit a missing table.
    /// </summary>
    private SqliteConnection Open()
    {
        EnsureSchema();
        var connection = new SqliteConnection(_connectionString);
        connection.Open();
        return connection;
    }

    private void EnsureSchema()
    {
        // Fast path without the lock once setup has run; the repeated check inside the lock stops
        // a second thread from running the script again.
        if (_initialized) return;
        using var _ = _initGate.EnterScope();
        if (_initialized) return;
        using var connection = new SqliteConnection(_connectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        // One script creates the table and an index on (OrderId, State) for GetOpenAsync, then
        // deletes Failed and Reported rows whose last update is older than the cutoff; Printing,
        // Printed and Unknown rows are never pruned.
        command.CommandText = $"""
            CREATE TABLE IF NOT EXISTS {Table} (
                Id            TEXT    PRIMARY KEY,
                OrderId       TEXT    NOT NULL,
                ReceiptId     TEXT    NULL,
                Total         TEXT    NOT NULL,
                State         INTEGER NOT NULL,
                FiscalNumber  TEXT    NULL,
                Error         TEXT    NULL,
                StartedAtUtc  TEXT    NOT NULL,
                UpdatedAtUtc  TEXT    NOT NULL
            );
            CREATE INDEX IF NOT EXISTS IX_{Table}_Order ON {Table} (OrderId, State);
            DELETE FROM {Table}
             WHERE State IN ({(int)FiscalAttemptState.Failed}, {(int)FiscalAttemptState.Reported})
               AND UpdatedAtUtc < $cutoff;
            """;
        // Timestamps are stored as round-trip "O" strings of UTC times, which share one
        // fixed-width layout, so the text comparison with the cutoff orders them the same as time
        // does.
        command.Parameters.AddWithValue("$cutoff", (DateTime.UtcNow - KeepFinished).ToString("O"));
        command.ExecuteNonQuery();
        _initialized = true;
    }

    /// <summary>
    /// Returns the most recently started attempt for the order that is still Printing, Printed or
    /// Unknown, or null when every attempt is Failed or Reported or none exist.
    /// </summary>
    public async Task<FiscalAttempt?> GetOpenAsync(Guid orderId)
    {
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            SELECT Id, OrderId, ReceiptId, Total, State, FiscalNumber, Error, StartedAtUtc
              FROM {Table}
             WHERE OrderId = $order
               AND State IN ({(int)FiscalAttemptState.Printing}, {(int)FiscalAttemptState.Printed}, {(int)FiscalAttemptState.Unknown})
             ORDER BY StartedAtUtc DESC
             LIMIT 1;
            """;
        command.Parameters.AddWithValue("$order", orderId.ToString());
        using var reader = await command.ExecuteReaderAsync();
        if (!await reader.ReadAsync()) return null;
        // Guids, the total and the start time come back as text and are parsed with the invariant
        // culture, matching how BeginAsync wrote them.
        return new FiscalAttempt(
            Id: Guid.Parse(reader.GetString(0)),
            OrderId: Guid.Parse(reader.GetString(1)),
            ReceiptId: reader.IsDBNull(2) ? null : Guid.Parse(reader.GetString(2)),
            Total: decimal.Parse(reader.GetString(3), CultureInfo.InvariantCulture),
            State: (FiscalAttemptState)reader.GetInt32(4),
            FiscalNumber: reader.IsDBNull(5) ? null : reader.GetString(5),
            Error: reader.IsDBNull(6) ? null : reader.GetString(6),
            StartedAtUtc: DateTime.Parse(reader.GetString(7), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
    }

    public async Task<FiscalAttempt> BeginAsync(Guid orderId, Guid? receiptId, decimal total)
    {
        // A new attempt always starts in Printing with no fiscal number or error.
        var attempt = new FiscalAttempt(Guid.NewGuid(), orderId, receiptId, total, FiscalAttemptState.Printing, null, null, DateTime.UtcNow);
        await _writeGate.WaitAsync();
        try
        {
            await using var connection = Open();
            await using var command = connection.CreateCommand();
            command.CommandText = $"""
                INSERT INTO {Table} (Id, OrderId, ReceiptId, Total, State, FiscalNumber, Error, StartedAtUtc, UpdatedAtUtc)
                VALUES ($id, $order, $receipt, $total, $state, NULL, NULL, $now, $now);
                """;
            command.Parameters.AddWithValue("$id", attempt.Id.ToString());
            command.Parameters.AddWithValue("$order", orderId.ToString());
            // A null receipt id is stored as SQL NULL, which GetOpenAsync reads back as null.
            command.Parameters.AddWithValue("$receipt", receiptId?.ToString() ?? (object)DBNull.Value);
            // The total is stored as invariant text so it round-trips exactly; 12.50m is written
            // as "12.50" on any device locale.
            command.Parameters.AddWithValue("$total", total.ToString(CultureInfo.InvariantCulture));
            command.Parameters.AddWithValue("$state", (int)FiscalAttemptState.Printing);
            // StartedAtUtc and UpdatedAtUtc start out equal.
            command.Parameters.AddWithValue("$now", attempt.StartedAtUtc.ToString("O"));
            await command.ExecuteNonQueryAsync();
        }
        finally { _writeGate.Release(); }
        _logger.LogInformation("Fiscal attempt {Attempt} started for order {Order}", attempt.Id, orderId);
        return attempt;
    }

    public Task MarkPrintedAsync(Guid attemptId, string? fiscalNumber)
        => SetStateAsync(attemptId, FiscalAttemptState.Printed, fiscalNumber: fiscalNumber);

    public Task MarkFailedAsync(Guid attemptId, string? error)
        => SetStateAsync(attemptId, FiscalAttemptState.Failed, error: error);

    public Task MarkUnknownAsync(Guid attemptId, string? error)
        => SetStateAsync(attemptId, FiscalAttemptState.Unknown, error: error);

    public Task MarkReportedAsync(Guid attemptId)
        => SetStateAsync(attemptId, FiscalAttemptState.Reported);

    /// <summary>
    /// Shared by every Mark method: sets the new state and stamps UpdatedAtUtc with the current
    /// time.
    /// </summary>
    private async Task SetStateAsync(Guid attemptId, FiscalAttemptState state, string? fiscalNumber = null, string? error = null)
    {
        await _writeGate.WaitAsync();
        try
        {
            await using var connection = Open();
            await using var command = connection.CreateCommand();
            command.CommandText = $"""
                UPDATE {Table}
                   SET State = $state,
                       FiscalNumber = COALESCE($number, FiscalNumber),
                       Error = $error,
                       UpdatedAtUtc = $now
                 WHERE Id = $id;
                """;
            command.Parameters.AddWithValue("$id", attemptId.ToString());
            command.Parameters.AddWithValue("$state", (int)state);
            // COALESCE keeps the stored fiscal number when none is passed, so MarkPrintedAsync(id,
            // "A1") followed by MarkReportedAsync(id) still leaves "A1".
            command.Parameters.AddWithValue("$number", fiscalNumber ?? (object)DBNull.Value);
            // Error is always overwritten; Printed and Reported pass no error, so they clear any
            // message left by an earlier Unknown.
            command.Parameters.AddWithValue("$error", error ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("$now", DateTime.UtcNow.ToString("O"));
            await command.ExecuteNonQueryAsync();
        }
        finally { _writeGate.Release(); }
        _logger.LogInformation("Fiscal attempt {Attempt} → {State}", attemptId, state);
    }
}
