using System;

namespace DraneTro.Contracts.Billing;

/// <summary>
/// Odczyt serii numeracji. Id = Guid.Empty dla serii wirtualnej (synthesized default).
/// </summary>
public record NumberSeriesDto(
	Guid Id,
	InvoiceEnvironment Environment,
	SalesDocumentKind Kind,
	string Format,
	NumberResetPolicy ResetPolicy,
	string Period,
	long NextValue);

/// <summary>
/// Żądanie upsert serii numeracji (create if missing, update if exists).
/// StartValue używany tylko przy tworzeniu — ignorowany przy update.
/// </summary>
public record SetNumberSeriesRequest(
	InvoiceEnvironment Environment,
	SalesDocumentKind Kind,
	string Format,
	NumberResetPolicy ResetPolicy,
	long StartValue = 1);
