namespace DraneTro.Core.ViewModels.Crm;

/// <summary>The column the client list is sorted by; Name is the default.</summary>
public enum ClientSort
{
    Name,
    Phone,
    Email,
    Created,
}
