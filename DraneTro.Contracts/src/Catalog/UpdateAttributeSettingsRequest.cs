/*
 * Wraps one attribute-settings object as a request body; the Required attribute rejects a missing
 * Settings.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

public record UpdateAttributeSettingsRequest(
    [Required] AttributeSettingsDto Settings);
