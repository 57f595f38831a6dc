using System.Globalization;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Conversión de cantidades entre unidades de medida de una misma familia,
/// a través de la unidad raíz de esa familia y de su FactorToRoot.
/// </summary>
public static class UnitConverter
{
    /// <summary>
    /// Abreviatura de la unidad raíz de la familia de conversión volumétrica y
    /// másica.
    /// </summary>
    public const string MillilitreAbbreviation = "ml";

    /// <summary>
    /// Indica si la unidad es la raíz mililitro: una unidad del sistema sin
    /// BaseUnit cuya abreviatura es MillilitreAbbreviation, comparada en orden
    /// ordinal ignorando mayúsculas. Una unidad personalizada nunca puede ser raíz.
    /// </summary>
    public static bool IsMillilitreRoot(MeasurementUnitDto unit)
    {
        // A unit with a BaseUnitId is never the root, even when its abbreviation is "ml".
        return unit.IsSystem
            && !unit.BaseUnitId.HasValue
            && string.Equals(unit.Abbreviation, MillilitreAbbreviation, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Dos unidades se pueden convertir solo si pertenecen a la misma familia:
    /// es decir, comparten la misma unidad raíz.
    /// </summary>
    public static bool CanConvert(MeasurementUnitDto from, MeasurementUnitDto to)
    {
        // Units whose RootUnitId values are both null also compare as equal here.
        return from.RootUnitId == to.RootUnitId;
    }

    /// <summary>
    /// Lleva una cantidad a la unidad raíz de su familia usando su factor.
    /// </summary>
    public static decimal ToRoot(decimal quantity, MeasurementUnitDto unit)
    {
        return quantity * unit.FactorToRoot;
    }

    /// <summary>
    /// Lleva una cantidad a la unidad raíz usando un factor explícito.
    /// </summary>
    public static decimal ToRoot(decimal quantity, decimal factorToRoot)
    {
        return quantity * factorToRoot;
    }

    /// <summary>
    /// Pasa una cantidad en la unidad raíz de su familia a una unidad de esa
    /// misma familia. Un factor cero no define conversión, por lo que se
    /// devuelve 0 en vez de lanzar una excepción.
    /// </summary>
    public static decimal FromRoot(decimal quantityInRoot, MeasurementUnitDto unit)
    {
        return FromRoot(quantityInRoot, unit.FactorToRoot);
    }

    /// <summary>
    /// Pasa una cantidad en la unidad raíz a otra unidad usando un factor
    /// explícito. Un factor cero devuelve 0.
    /// </summary>
    public static decimal FromRoot(decimal quantityInRoot, decimal factorToRoot)
    {
        // A zero factor would make the division throw DivideByZeroException; returning 0 here also
        // makes Convert and Format yield 0 for such a unit.
        if (factorToRoot == 0) return 0;
        return quantityInRoot / factorToRoot;
    }

    /// <summary>
    /// Convierte una cantidad de una unidad a otra de la misma familia.
    /// Devuelve null cuando las unidades pertenecen a familias distintas y no
    /// existe conversión posible.
    /// </summary>
    public static decimal? Convert(decimal quantity, MeasurementUnitDto from, MeasurementUnitDto to)
    {
        // Units of different families return null instead of 0, so callers can tell an impossible
        // conversion from a zero quantity.
        if (!CanConvert(from, to)) return null;

        // The conversion always goes through the root. For example, 2 with factor 1000 gives 2000
        // in the root, and a target with factor 250 then gives 8.
        var inRoot = ToRoot(quantity, from);
        return FromRoot(inRoot, to);
    }

    /// <summary>
    /// Formatea una cantidad —que se recibe en la unidad raíz de su familia—
    /// expresada en una unidad de presentación, seguida de la abreviatura de
    /// esa unidad. Sin cultura indicada se usa la cultura actual.
    /// </summary>
    public static string Format(decimal quantityInRoot, MeasurementUnitDto displayUnit, CultureInfo? culture = null)
    {
        var inDisplay = FromRoot(quantityInRoot, displayUnit);
        // Using the current culture by default means the decimal separator can change with the
        // thread's culture.
        var c = culture ?? CultureInfo.CurrentCulture;
        // Format "0.####" keeps at most four decimals and drops trailing zeros, so 1.50000 prints
        // as "1.5" and 0.00004 prints as "0".
        return $"{inDisplay.ToString("0.####", c)} {displayUnit.Abbreviation}";
    }
}
