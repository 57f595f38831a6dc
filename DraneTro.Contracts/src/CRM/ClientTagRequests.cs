using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.CRM;

/// <summary>Create a client tag.</summary>
public record CreateClientTagRequest(
    [Required] string Name,
    string? Colour = null);

/// <summary>Rename / recolour a client tag.</summary>
public record UpdateClientTagRequest(
    [Required] string Name,
    string? Colour = null);
