namespace DraneTro.Core.Services.Printing;

/// <summary>The outcome of printing a fiscal receipt on this terminal.</summary>
public enum TerminalFiscalStatus
{
    NotPrintedHere,
    Printed,
    AlreadyPrinted,
    Blocked,
}
