namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// One row of the check list: a line or a course separator.
/// </summary>
public interface ICheckRow
{
    Guid RowId { get; }
    bool IsSeparator { get; }
    /// <summary>Whether the row is the one being moved by a reorder drag.</summary>
    bool IsReorderTarget { get; }
}
