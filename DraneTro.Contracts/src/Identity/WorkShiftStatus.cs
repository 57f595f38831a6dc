/*
 * Three shift states; the zero default value is Open.
 */
namespace DraneTro.Contracts.Identity;

public enum WorkShiftStatus
{
    Open = 0,
    Closed = 1,
    NotClosed = 2,
}
