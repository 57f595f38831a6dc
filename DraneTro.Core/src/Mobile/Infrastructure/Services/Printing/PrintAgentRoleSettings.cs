namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// This device's role as the venue's print agent: the switch, and the agent link that
/// self-enrolment gave it. Turning the switch off keeps the link.
/// </summary>
public sealed record PrintAgentRoleSettings(
    bool Enabled = false,
    string? AgentKey = null,
    Guid DeviceId = default,
    string? DeviceName = null)
{
    /// <summary>True once the device holds an agent key.</summary>
    public bool IsEnrolled => !string.IsNullOrWhiteSpace(AgentKey);

    /// <summary>True when this device runs the agent: switched on and enrolled.</summary>
    public bool IsServingQueue => Enabled && IsEnrolled;
}
