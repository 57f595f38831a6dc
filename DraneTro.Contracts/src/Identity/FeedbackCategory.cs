/*
 * Feedback categories 1–4, written to JSON as names, not numbers.
 */
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FeedbackCategory
{
    General = 1,
    Bug = 2,
    FeatureRequest = 3,
    Support = 4,
}
