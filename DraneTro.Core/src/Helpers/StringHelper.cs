using System.Diagnostics.CodeAnalysis;

namespace DraneTro.Core.Helpers;

/// <summary>
/// Helper para ciertas acciones sobre strings
/// </summary>
[ExcludeFromCodeCoverage]
public static class StringHelper
{
    /// <summary>
    /// Punto de entrada para mostrar un mensaje Toast; actualmente no hace nada.
    /// </summary>
    /// <param name="message">Mensaje a mostrar</param>
    public static void ToToast(this string message)
    {
    }
}
