/*
 * Provides an IAppService implementation with no members of its own, marked for singleton
 * registration.
 */
using DraneTro.Api;
using DraneTro.Api.Services;

namespace DraneTro.Core.Services.App;

[Register(AppMode.Singleton)]
public class AppService : IAppService
{
}
