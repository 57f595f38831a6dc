/*
 * Single payroll-calculation path constant, declared without any nested group.
 */
namespace DraneTro.Contracts.Endpoints;

public static class PayrollRoutes
{
    public const string GetCalculation = "/api/payroll/calculate";
}
