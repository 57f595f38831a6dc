/*
 * One bit per day from Monday (1) to Sunday (64); All is 127, and Monday|Friday is 17.
 */
namespace DraneTro.Contracts.Identity;

[Flags]
public enum DayOfWeekMask
{
    None = 0,
    Monday = 1 << 0,
    Tuesday = 1 << 1,
    Wednesday = 1 << 2,
    Thursday = 1 << 3,
    Friday = 1 << 4,
    Saturday = 1 << 5,
    Sunday = 1 << 6,
    All = Monday | Tuesday | Wednesday | Thursday | Friday | Saturday | Sunday,
}
