using DraneTro.PrintAgent.Printers;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Builds an on-device fiscal printer from a worker-cached receipt printer, so the
/// autonomous pre-check path stays transport-agnostic.
/// </summary>
public interface IFiscalPrinterFactory
{
    /// <summary>
    /// Creates a fiscal printer for <paramref name="target"/> when the transport is
    /// supported on this device; returns <c>null</c> otherwise, never throws.
    /// </summary>
    IFiscalPrinter? Create(FiscalPrinterTarget target);
}
