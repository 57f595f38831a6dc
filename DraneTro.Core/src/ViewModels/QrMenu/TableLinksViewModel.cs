/*
 * Loads all floor plans from the table service and keeps only rooms that have tables, for display
 * and export as guest links. Rooms are ordered by sort order then name, and tables by name using
 * the natural-order comparer. LoadAsync must run before Rooms, the counts or the exports hold any
 * data. CSV and XLSX exports share one row source, so both produce the same rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Core.Formatting;
using DraneTro.Core.Helpers;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.QrMenu;

public partial class TableLinksViewModel(TmsService tms, IProfileService profile) : ObservableObject
{
    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _error;

    /// <summary>
    /// Setting Rooms also raises change notifications for HasTables and TableCount, because both
    /// are computed from it.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasTables), nameof(TableCount))]
    private IReadOnlyList<TableLinkRoom> _rooms = [];

    public bool HasTables => Rooms.Any(r => r.Tables.Count > 0);
    public int TableCount => Rooms.Sum(r => r.Tables.Count);

    public bool CanManage => profile.HasPermission(Permission.ManageQrMenu);

    public string Slug => profile.OrganizationSlug;

    /// <summary>The scannable guest link for a table — the canonical format
    /// lives in <see cref="TableQrLink"/>.</summary>
    public string LinkFor(string baseUri, System.Guid tableId) =>
        TableQrLink.ForTable(baseUri, Slug, tableId);

    /// <summary>
    /// For an organization slug of "cafe", this gives "cafe-table-links".
    /// </summary>
    public string FileStem => $"{Slug}-table-links";

    public async Task LoadAsync()
    {
        IsLoading = true;
        // Clearing Error first stops a previous failure from showing after a later successful
        // reload.
        Error = null;

        var res = await tms.GetAllFloorPlansAsync();
        if (res.IsSuccess && res.Data is not null)
        {
            // Rooms without tables are dropped here, so Rooms holds only non-empty rooms after a
            // successful load.
            Rooms = res.Data
                .OrderBy(p => p.SortOrder).ThenBy(p => p.Name)
                .Select(p => new TableLinkRoom(p.Id, p.Name,
                    p.Tables.OrderBy(t => t.Name, NaturalOrder.Comparer).Select(t => new TableLinkEntry(t.Id, t.Name)).ToList()))
                .Where(r => r.Tables.Count > 0)
                .ToList();
        }
        else
        {
            // Rooms keeps its previous value on failure, so earlier results stay alongside the
            // error.
            Error = res.ErrorMessage;
        }

        IsLoading = false;
    }

    public byte[] BuildCsv(string baseUri, IReadOnlyList<string> headers)
        => SimpleSheet.ToCsv(headers, ExportRows(baseUri));

    public byte[] BuildXlsx(string baseUri, string sheetName, IReadOnlyList<string> headers)
        => SimpleSheet.ToXlsx(sheetName, headers, ExportRows(baseUri));

    /// <summary>
    /// Each row has three cells in order: room name, table name, guest link. The caller's headers
    /// should match that order.
    /// </summary>
    private IEnumerable<IReadOnlyList<string>> ExportRows(string baseUri)
        => Rooms.SelectMany(room => room.Tables.Select(IReadOnlyList<string> (t) => [room.Name, t.Name, LinkFor(baseUri, t.Id)]));

    public sealed record TableLinkEntry(System.Guid Id, string Name);

    public sealed record TableLinkRoom(System.Guid Id, string Name, IReadOnlyList<TableLinkEntry> Tables);
}
