using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

/// <summary>Jedna pozycja zwracana w ramach wniosku o zwrot.</summary>
public record CreateReturnLine(
    [Required] Guid OrderItemId,
    [Required] int Quantity
);

/// <summary>
/// Wniosek o zwrot. PrintProtocol — czy wydrukować protokół zwrotu.
/// RefundTender — forma pieniędzy, którą oddajemy klientowi.
/// Domyślnie <see cref="PaymentMethod.Cash"/>.
/// </summary>
public record CreateReturnRequest(
    [Required] Guid OrderId,
    [Required] List<CreateReturnLine> Lines,
    [Required] ReturnKind Kind,
    [Required] string Reason,
    PaymentMethod RefundTender = PaymentMethod.Cash,
    bool PrintProtocol = false
);
