/*
 * Request carrying a code and device name, both marked required for data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Printer;

public record DeviceLinkRequest(
    [Required] string Code,
    [Required] string DeviceName);
