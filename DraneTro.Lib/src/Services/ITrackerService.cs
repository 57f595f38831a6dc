/*
 * Contract for logging a message with optional extra arguments.
 */
namespace DraneTro.Lib.Services;

public interface ITrackerService
{
    public void Log(string message, params object[] args);
}
