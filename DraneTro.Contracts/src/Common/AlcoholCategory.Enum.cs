/*
 * Three alcohol categories numbered 1 to 3; zero, the enum's default value, names no member.
 */
namespace DraneTro.Contracts.Common
{
    public enum AlcoholCategory
    {
        A = 1,
        B = 2,
        C = 3,
    }
}
