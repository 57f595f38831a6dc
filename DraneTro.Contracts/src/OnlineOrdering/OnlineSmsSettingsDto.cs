using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>SMS text messages to guests for their online order - off by default (priced per
/// message), and only whilst online ordering itself is switched on. Tick the updates to send.
/// </summary>
/// <param name="SenderName">What the guest sees as the sender (up to eleven characters, letters
/// and numbers, or blank for none), which on a compatible carrier replaces the phone number
/// with the venue's own - otherwise, or when no name is set, the sender is the number of the
/// provider the venue buys SMS through. Set a name only where that provider has approved it.</param>
public record OnlineSmsSettingsDto(
    bool Enabled = false,
    bool Accepted = true,
    bool Ready = true,
    bool OutForDelivery = true,
    bool Rejected = true,
    bool NotCollected = false,
    string? SenderName = null);
