using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.ViewModels;

/// <summary>One group of open checks, ready to render a card for.</summary>
public sealed record ActiveOrderGroup(
    string Key,
    string Label,
    OrderGroupLabelKind LabelKind,
    IReadOnlyList<OrderDto> Checks);

/// <summary>Outcome of a payment attempt.</summary>
public sealed record PayOutcome(Guid? OrderId = null, Guid? ReceiptId = null, string? Error = null, string? ErrorKey = null);
