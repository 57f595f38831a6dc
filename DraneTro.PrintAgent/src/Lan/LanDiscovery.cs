namespace DraneTro.PrintAgent.Lan;

/// <summary>Client → broadcast: asks print agents on the LAN to announce themselves.</summary>
/// <param name="SentAt">Client timestamp.</param>
/// <param name="Id">Client-chosen discovery attempt id; responses echo it.</param>
public sealed record LanDiscoverRequest(long SentAt, string Id);

/// <summary>Print agent → client: this host has an accepting LAN print listener on the given port.</summary>
public sealed record LanDiscoverResponse(string Id, int Port);
