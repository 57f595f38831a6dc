/*
 * Lists three explicitly numbered footer text sizes; an unset value defaults to Small (0).
 */
namespace DraneTro.PrintAgent.Models;

public enum FooterBlockFontSize
{
    Small = 0,
    Normal = 1,
    Large = 2
}
