using System;

namespace DraneTro.Contracts.Reports;

/// <summary>Tells catalog-Service which tenant's alcohol catalog is required.</summary>
public record AlcoholCatalogRequest(Guid OrganizationId);
