/*
 * Carries one organization slug, marked required for data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record SwitchOrganizationRequest([Required] string OrganizationSlug);
