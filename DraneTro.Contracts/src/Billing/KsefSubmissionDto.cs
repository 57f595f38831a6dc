using System;

namespace DraneTro.Contracts.Billing;

/// <summary>
/// Stan KSeF i moment ostatniej próby wysłania, per faktura.
/// </summary>
public record KsefSubmissionDto(
	KsefSubmissionState State,
	KsefHoldReason? HoldReason,
	string? KsefNumber,
	DateTime? AcceptedAt,
	int? RejectionCode,
	string? RejectionMessage,
	int Attempts,
	DateTime? LastAttemptAt,
	bool HasUpo = false);
