using DraneTro.Contracts.Common;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The check's draft order to reuse, or the server's refusal. The default value holds neither: no
/// draft to reuse, so the caller creates one.
/// </summary>
public readonly record struct PrecheckTakeResult(Guid? OrderId, ErrorCode? RefusalCode, string? RefusalMessage)
{
    public bool IsRefused => RefusalCode is not null;
}
