using System.Windows.Input;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.ViewModels.Auth.Header;

/// <summary>
/// One entry of the language selector: the language, whether it is the current one,
/// and the command that applies it.
/// </summary>
public sealed record LanguageOption(LanguageInfo Info, bool IsSelected, ICommand Select)
{
    /// <summary>Flag followed by the language's own name.</summary>
    public string Label => Info.Flag + " " + Info.NativeName;
}
