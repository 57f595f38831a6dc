/*
 * Pairs a feedback submission shape with its stored form, which adds an id and creation time.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Only the four strings carry Required, so Category may be omitted.
/// </summary>
public record SubmitFeedbackRequest(
    [Required] string Name,
    [Required] string Email,
    [Required] string Subject,
    [Required] string Message,
    FeedbackCategory? Category);

public record FeedbackDto(
    Guid Id,
    string Name,
    string Email,
    string Subject,
    string Message,
    FeedbackCategory? Category,
    DateTime CreatedAt);
