namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>The pane the single-pane order screen shows: the menu, the check or the search.</summary>
public enum OrderEntryView
{
    Menu,
    Check,
    Search,
}
