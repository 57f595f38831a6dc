using System;

namespace DraneTro.Contracts.Reports;

/// <summary>Alcohol intake/exit figures of an organization between From and To.</summary>
public record AlcoholDrawsRequest(Guid OrganizationId, DateTime From, DateTime To);
