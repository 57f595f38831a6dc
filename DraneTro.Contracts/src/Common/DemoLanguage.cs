/*
 * Demo content languages, numbered from zero, so English is the default value.
 */
namespace DraneTro.Contracts.Common
{
    public enum DemoLanguage
    {
        En = 0,
        Pl = 1,
        De = 2,
    }
}
