/*
 * Memory diagnostics that capture snapshots, watch and track objects, record payload bytes and
 * navigation steps, and build a report.
 */
namespace DraneTro.Lib.Services.Memory;

public interface IMemoryService
{
    bool IsEnabled { get; }
    MemorySnapshot Last { get; }
    MemorySnapshot Capture();
    void Watch(object target, string? name = null);
    void TrackInstance(object instance, MemoryObjectKind kind);
    void ReportPayload(long bytes);
    void ReportNavigation(MemoryNavigationAction action, string? detail = null);
    string BuildReport(string? title = null);
}
