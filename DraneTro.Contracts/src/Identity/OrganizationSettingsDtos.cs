/*
 * Record shapes for reading an organization setting and for upserting one.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record OrganizationSettingValueDto(string Key, string Value);

public record UpsertSettingRequest([Required] string Key, [Required] string Value);
