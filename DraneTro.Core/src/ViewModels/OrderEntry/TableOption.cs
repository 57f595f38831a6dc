using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class TableOption : ObservableObject
{
    // Accepts null for a row with no real table assigned; selecting such a row
    // passes no name either.
    private readonly OrderEntryViewModel _parent;

    public TableOption(Guid? id, string name, OrderEntryViewModel parent)
    {
        Id = id;
        Name = name;
        _parent = parent;
    }

    public Guid? Id { get; }
    public string Name { get; }

    [ObservableProperty]
    private bool _isSelected;

    [RelayCommand]
    private void Select() => _parent.SelectTable(Id, Id.HasValue ? Name : null);
}
