namespace DraneTro.PrintAgent.Models;

/// <summary>
/// Values start at one, so default(ReturnProtocolKind) is zero and matches no named kind.
/// </summary>
public enum ReturnProtocolKind
{
    /// <summary>Прост протокол за връщане на стока (Чл. 5, ал.1 т.1).</summary>
    Return = 1,
    /// <summary>Протокол за рекламация (Чл. 5, ал.1 т.4).</summary>
    Complaint = 2,
    /// <summary>Протокол за явна техническа грешка (Чл. 5, ал.1) — за очевидни грешки при въвеждане.</summary>
    ObviousError = 3
}
