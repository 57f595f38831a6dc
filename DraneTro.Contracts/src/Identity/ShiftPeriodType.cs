/*
 * Three period kinds; the zero default value is Break.
 */
namespace DraneTro.Contracts.Identity;

public enum ShiftPeriodType
{
    Break = 0,
    Smoke = 1,
    Unpaid = 2,
}
