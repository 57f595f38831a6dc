using System;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Billing;

namespace DraneTro.Core.ViewModels.Invoicing
{
    /// <summary>
    /// One editable line on the standalone invoice. Starts as Quick (ad-hoc text) and can
    /// graduate to Catalog or Stock once the user picks a product.
    /// </summary>
    public partial class StandaloneInvoiceLine : ObservableObject
    {
        /// <summary>
        /// The generated properties raise change notices, so bindings follow edits without extra
        /// wiring.
        /// </summary>
        [ObservableProperty]
        private string _description = string.Empty;

        /// <summary>
        /// A new line starts at a quantity of one, so a freshly added row has a usable amount
        /// before the user types one.
        /// </summary>
        [ObservableProperty]
        private decimal _quantity = decimal.One;

        [ObservableProperty]
        private decimal _unitPrice;

        [ObservableProperty]
        private Guid? _taxId;

        [ObservableProperty]
        private string? _unit;

        /// <summary>Provenance. <see cref="SalesLineSource.FreeText"/> until the user picks a catalog or stock product.</summary>
        public required SalesLineSource Source { get; init; }

        /// <summary>The picked product's id (catalog or stock) — lets pricing reprice the row. Null for Quick.</summary>
        public Guid? SourceId { get; init; }

        /// <summary>The picked stock product's variant. Null for catalog and Quick lines.</summary>
        public Guid? VariantId { get; init; }

        /// <summary>
        /// Quantity currently on hand for a stock-backed row; null for Quick and catalog rows, where
        /// "on hand" isn't meaningful. Drives the short-of-stock warning.
        /// </summary>
        public decimal? OnHand { get; init; }

        /// <summary>True only for a stock-backed row — the only kind that takes on-hand stock out.</summary>
        /// <summary>Ready to post: a description, a positive quantity, a price that is not negative and a tax.</summary>
        public bool IsComplete => !string.IsNullOrWhiteSpace(Description) && Quantity > 0m && UnitPrice >= 0m && TaxId.HasValue;

        public bool TakesStock => Source is SalesLineSource.StockProduct;

        /// <summary>
        /// Whether this stock-backed row asks for more than is on hand. Always false for rows with no
        /// on-hand quantity. Recomputed as the user types the quantity.
        /// </summary>
        public bool IsShortOfStock => Source == SalesLineSource.StockProduct && OnHand is { } onHand && Quantity > onHand;

        /// <summary>
        /// IsShortOfStock is computed from Quantity, so the generated Quantity setter gives no
        /// change notice for it; this hook raises one. OnHand and Source are init-only, so Quantity
        /// is the only input that changes after construction.
        /// </summary>
        partial void OnQuantityChanged(decimal value) => OnPropertyChanged(nameof(IsShortOfStock));
    }
}
