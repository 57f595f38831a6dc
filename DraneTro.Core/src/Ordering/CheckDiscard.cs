using DraneTro.Api.Core;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The outcome of discarding a check's orders; <see cref="Refusal"/> is the server's answer when it
/// refused.
/// </summary>
public sealed record CheckDiscard(CheckDiscardKind Kind, ApiResult<bool>? Refusal);
