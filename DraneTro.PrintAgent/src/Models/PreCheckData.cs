namespace DraneTro.PrintAgent.Models;

public class PreCheckData
{
    /// <summary>
    /// OrderNumber is a string here, unlike the int used by the fiscal and kitchen models.
    /// </summary>
    public string? OrderNumber { get; set; }
    public string? TableName { get; set; }
    public List<PreCheckItem> Items { get; set; } = new();
    public decimal Subtotal { get; set; }
    public decimal Tax { get; set; }
    public decimal Total { get; set; }
    public decimal Discount { get; set; }

    /// <summary>Forces the full unclipped <see cref="OrderNumber"/> instead of the numeric-only clip.
    /// Defaults false.</summary>
    public bool BigOrderNumber { get; set; }

    /// <summary>Full label for the cashier row; null/empty → row omitted.</summary>
    public string? CreatedByName { get; set; }

    /// <summary>Pager row (1-based pager number; rendered only when &gt; 0).</summary>
    public int? PagerNumber { get; set; }

    /// <summary>Optional label overrides. Null → default labels.</summary>
    public PreCheckLabels? Labels { get; set; }

    /// <summary>Optional explicit tax breakdown with verbatim labels. Null or empty → one
    /// aggregate tax row.</summary>
    public List<PreCheckTaxLine>? TaxLines { get; set; }

    /// <summary>Optional explicit discount breakdown with verbatim labels. Null or empty → one
    /// aggregate discount row.</summary>
    public List<PreCheckDiscountLine>? DiscountLines { get; set; }
}

/// <summary>Per-label overrides for the pre-check document. An empty string suppresses
/// the label.</summary>
public class PreCheckLabels
{
    /// <summary>
    /// Setting any label to an empty string hides it, while null is not a documented state.
    /// </summary>
    public string Title { get; set; } = "Pre-Check";
    public string NotFiscal { get; set; } = "NOT A FISCAL RECEIPT";
    public string Order { get; set; } = "Order";
    public string Table { get; set; } = "Table";
    public string Pager { get; set; } = "Pager";
    public string Subtotal { get; set; } = "Subtotal";
    public string Tax { get; set; } = "Tax";
    public string Discount { get; set; } = "Discount";
    public string Total { get; set; } = "Total";
}

/// <summary>One tax-breakdown row — verbatim label + amount.</summary>
public class PreCheckTaxLine
{
    public string Label { get; set; } = string.Empty;
    public decimal Amount { get; set; }
}

/// <summary>One discount-breakdown row — verbatim label + amount.</summary>
public class PreCheckDiscountLine
{
    public string Label { get; set; } = string.Empty;
    public decimal Amount { get; set; }
}

public class PreCheckItem
{
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Quantities are whole numbers only.
    /// </summary>
    public int Quantity { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal Total { get; set; }
    public List<PreCheckModifier> Modifiers { get; set; } = new();
}

public class PreCheckModifier
{
    public string Name { get; set; } = string.Empty;
    public decimal Price { get; set; }
}
