/*
 * Lists five states; Paid, declared first, is the enum's default value.
 */
namespace DraneTro.Core.Helpers;

public enum TrialState
{
    Paid,
    None,
    Running,
    Warning,
    Expired,
}
