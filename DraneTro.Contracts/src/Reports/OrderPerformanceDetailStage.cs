namespace DraneTro.Contracts.Reports;

/// <summary>
/// Which stage of a waiting row a detail request resolves.
/// </summary>
public enum OrderPerformanceDetailStage
{
    /// <summary>Created → served.</summary>
    Waiting = 0,

    /// <summary>Out for delivery → handed to the customer.</summary>
    Delivery = 1,
}
