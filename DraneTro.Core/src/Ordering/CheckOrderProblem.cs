namespace DraneTro.Core.Ordering;

/// <summary>
/// What a <c>CheckOrder</c> can come back as.
/// </summary>
public enum CheckOrderProblem
{
    /// <summary>
    /// None means the CheckOrder succeeded; every other value names the step that failed.
    /// </summary>
    None,

    CheckChanged,

    DraftRefused,

    CreateFailed,

    StrayLineNotRemoved,
}
