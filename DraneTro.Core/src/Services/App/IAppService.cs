namespace DraneTro.Core.Services.App;

/// <summary>
/// The app-wide service; it has no members of its own.
/// </summary>
public interface IAppService
{
}
