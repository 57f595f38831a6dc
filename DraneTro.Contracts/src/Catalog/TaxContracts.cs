using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// DTO que representa un impuesto con su valor porcentual.
/// </summary>
public record TaxDto(
    Guid Id,
    Guid OrganizationId,
    string Name,
    string? Description,
    decimal Value,
    bool IsDefault);

/// <summary>
/// Request para crear un impuesto.
/// </summary>
public record CreateTaxRequest(
    [param: Required] string Name,
    [param: Required] decimal Value,
    string? Description = null,
    bool IsDefault = false);

/// <summary>
/// Request para actualizar un impuesto existente.
/// </summary>
public record UpdateTaxRequest(
    [param: Required] string Name,
    [param: Required] decimal Value,
    string? Description,
    bool IsDefault);

/// <summary>
/// Request para establecer el impuesto por defecto de una organización.
/// </summary>
public record DefaultTaxRequest(Guid OrganizationId);

/// <summary>
/// DTO para consultar el impuesto por defecto de una organización.
/// </summary>
public record DefaultTaxDto(Guid TaxId, decimal Value);
