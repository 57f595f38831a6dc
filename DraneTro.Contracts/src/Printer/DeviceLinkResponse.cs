/*
 * Response record returning an agent key together with the device's identifier.
 */
using System;

namespace DraneTro.Contracts.Printer;

public record DeviceLinkResponse(string AgentKey, Guid DeviceId);
