/*
 * Navigation and object categories reported to memory diagnostics; explicit values keep each
 * member's number fixed.
 */
namespace DraneTro.Lib.Services.Memory;

public enum MemoryNavigationAction
{
    PushPage = 0,
    ResetStack = 1,
    ClosePage = 2,
    RemovePage = 3,
    OpenShellView = 4,
    CloseShellView = 5,
}

public enum MemoryObjectKind
{
    ViewModel = 0,
    Page = 1,
    ShellView = 2,
}
