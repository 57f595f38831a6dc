namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>How a lane of the online queue is shown.</summary>
public enum OnlineQueueView
{
    Cards,
    Map,
}
