/*
 * Request carrying only a device name, marked required for data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Printer;

public record SelfEnrollAgentRequest(
    [Required] string DeviceName);
