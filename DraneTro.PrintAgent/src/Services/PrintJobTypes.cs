namespace DraneTro.PrintAgent.Services;

/// <summary>
/// The job types the agent runs, as the server sends them: the names of the
/// Contracts PrintJobType values, which are serialised by name.
/// </summary>
public static class PrintJobTypes
{
    public const string FiscalReceipt = "FiscalReceipt";
    public const string PreCheck = "PreCheck";
    public const string KitchenOrder = "KitchenOrder";
    public const string TestPrint = "TestPrint";
    public const string DailyReport = "DailyReport";
    public const string ReturnProtocol = "ReturnProtocol";
    public const string InvoicePrintout = "InvoicePrintout";
}
