/*
 * IsAdult is true when the 128 bit is set; other bits ignored.
 */
namespace DraneTro.Contracts.Order;

public static class AgeCheckRules
{
    public static bool IsAdult(long attributes) =>
        (attributes & 128L) != 0;
}
