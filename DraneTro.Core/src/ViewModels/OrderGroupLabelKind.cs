namespace DraneTro.Core.ViewModels;

/// <summary>What a group of open checks is labelled by.</summary>
public enum OrderGroupLabelKind
{
    None,
    Table,
    Pager,
}
