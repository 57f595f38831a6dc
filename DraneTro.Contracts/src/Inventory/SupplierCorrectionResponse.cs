/*
 * Reports a correction's counts; AlreadyBooked is false when the caller omits it.
 */
using System;

namespace DraneTro.Contracts.Inventory;

public record SupplierCorrectionResponse(Guid CorrectionId, int LinesReturned, int LotsRepriced, bool AlreadyBooked = false);
