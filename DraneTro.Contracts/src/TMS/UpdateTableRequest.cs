using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

/// <summary>
/// Vstupující tělo pro úpravu stolu. <c>Name</c> a <c>Shape</c> jsou povinné
/// (<see cref="RequiredAttribute"/>).
/// <para>
/// Záměrně <b>nevystavuje</b> <c>IsActive</c>.
/// </para>
/// </summary>
public record UpdateTableRequest(
    [Required] string Name,
    int Guests,
    [Required] string Shape,
    double X,
    double Y);
