using DraneTro.Core.Services.Printing;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core006;

/// <summary>The device's journal of fiscal print attempts in its SQLite file: which attempt still holds an order.</summary>
public sealed class SqliteFiscalJournalTests : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory("journal").FullName;

    SqliteFiscalJournal Journal() => new(NullLogger<SqliteFiscalJournal>.Instance, _folder);

    [Fact]
    public async Task An_attempt_holds_its_order_until_it_is_reported_or_failed_and_survives_a_restart()
    {
        var order = Guid.NewGuid();
        var first = await Journal().BeginAsync(order, null, 12.34m);
        await Journal().MarkPrintedAsync(first.Id, "FN-1");

        var printed = await Journal().GetOpenAsync(order);
        await Journal().MarkReportedAsync(first.Id);
        var afterReport = await Journal().GetOpenAsync(order);
        var second = await Journal().BeginAsync(order, null, 12.34m);
        await Journal().MarkFailedAsync(second.Id, "paper out");

        Assert.Equal((first.Id, FiscalAttemptState.Printed, "FN-1", 12.34m), (printed!.Id, printed.State, printed.FiscalNumber, printed.Total));
        Assert.Null(afterReport);
        Assert.Null(await Journal().GetOpenAsync(order));
    }

    public void Dispose()
    {
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(_folder, recursive: true);
    }
}
