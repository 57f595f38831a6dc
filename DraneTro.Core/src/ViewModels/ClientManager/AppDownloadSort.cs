namespace DraneTro.Core.ViewModels.ClientManager;

/// <summary>The column the app download list is sorted by; Date is the default.</summary>
public enum AppDownloadSort
{
    Date,
    Organization,
    User,
    Source,
    Version,
}
