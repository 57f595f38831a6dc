/*
 * Three rate kinds; the zero default value is Monthly.
 */
namespace DraneTro.Contracts.Identity;

public enum PayrollRateType
{
    Monthly = 0,
    PerShift = 1,
    PerHour = 2,
}
