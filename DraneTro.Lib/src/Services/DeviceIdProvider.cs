/*
 * Contracts for reading and storing a device identifier and a page origin.
 */
namespace DraneTro.Lib.Services;

public interface IDeviceIdProvider
{
    public string GetDeviceId();
    public void SetDeviceId(string deviceId);
}

public interface IPageOriginProvider
{
    public string GetPageOrigin();
    public void SetPageOrigin(string origin);
}
