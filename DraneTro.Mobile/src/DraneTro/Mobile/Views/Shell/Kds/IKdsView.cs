/*
 * Shell view that loads a URL and returns script results as strings.
 */
using System.Threading.Tasks;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Kds;

public interface IKdsView : IBaseShellView
{
    void Load(string url);
    Task<string> RunScriptAsync(string script);
}
