namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>The steps of setting up invoicing.</summary>
public enum InvoicingSetupStep
{
    Organization,
    NumberSeries,
    KsefCredential,
}
