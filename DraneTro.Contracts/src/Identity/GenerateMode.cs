/*
 * Two modes; the zero default, default(GenerateMode), is ReplaceAll.
 */
namespace DraneTro.Contracts.Identity;

public enum GenerateMode
{
    ReplaceAll = 0,
    FillGaps = 1,
}
