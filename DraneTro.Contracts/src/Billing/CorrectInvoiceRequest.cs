using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Billing;

/// <summary>
/// Linia korekty — nowa ilość dla istniejącej linii oryginału.
/// </summary>
public record CorrectionLineRequest(
	int LineNo,
	decimal NewQuantity);

/// <summary>
/// Żądanie korekty faktury. Lines puste + FullReversal=false = „remainder correction".
/// </summary>
/// <param name="FullReversal">True → storno automatyczne, Lines ignorowane.</param>
/// <param name="Lines">Lista linii do zmiany. Pusta + FullReversal=false = remainder.</param>
/// <param name="Reason">Powód korekty.</param>
/// <param name="IdempotencyKey">Klucz idempotentności, zaleca się przekazać aby zapobiec duplikacji.</param>
public record CorrectInvoiceRequest(
	bool FullReversal,
	IReadOnlyList<CorrectionLineRequest> Lines,
	string Reason,
	Guid IdempotencyKey);
