/*
 * Carries a required phone (at most 32 characters) and an optional language (at most 8).
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

public record LoyaltyCodeRequest(
    [Required, MaxLength(32)] string Phone,
    [MaxLength(8)] string? Language = null);
