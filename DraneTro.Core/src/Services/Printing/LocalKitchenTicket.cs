using System;
using System.Collections.Generic;

namespace DraneTro.Core.Services.Printing;

/// <summary>
/// A kitchen or bar ticket built on the client from live state, for printing on a locally
/// attached kitchen printer.
/// </summary>
/// <param name="OrderLabel">Order reference shown on the ticket ("T7").</param>
/// <param name="ActiveCourse">Course the guests are on, if any.</param>
/// <param name="IsCourseStart">First fire of a held course.</param>
public sealed record LocalKitchenTicket(
    int OrderNumber,
    string TableName,
    DateTime SubmittedAt,
    string CreatedByName,
    IReadOnlyList<LocalKitchenTicketItem> Items,
    string? OrderLabel = null,
    int? ActiveCourse = null,
    bool IsCourseStart = false);
