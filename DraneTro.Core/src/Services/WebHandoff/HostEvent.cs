namespace DraneTro.Core.Services.WebHandoff;

/// <summary>What an embedded web page tells the app.</summary>
public enum HostEvent
{
    SessionEnded,
    NotAuthenticated,
}
