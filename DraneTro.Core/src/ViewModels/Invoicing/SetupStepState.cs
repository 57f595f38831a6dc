namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Stan jednego kroku listy przygotowania fakturowania: krok i to, czy jest wykonany.</summary>
public sealed record SetupStepState(InvoicingSetupStep Step, bool IsDone);
