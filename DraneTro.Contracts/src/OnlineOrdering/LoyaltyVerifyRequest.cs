/*
 * Carries a required phone (at most 32 characters) and a required code (at most 6).
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

public record LoyaltyVerifyRequest(
    [Required, MaxLength(32)] string Phone,
    [Required, MaxLength(6)] string Code);
