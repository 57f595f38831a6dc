/*
 * Declares one native entry point of the Windows App Runtime library, letting managed code ask
 * that library to ensure the runtime is loaded.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    [SuppressMessage("Style", "CA1419:P/Invokes should be annotated with DllImportSearchPath.DefaultDirectories", Justification = "Required for bootstrap loading in MSIX.")]
    internal static partial class NativeMethods
    {
        /// <summary>
        /// ExactSpelling means only this exact export name is looked up, with no A or W suffix
        /// tried.
        /// </summary>
        [DllImport("Microsoft.WindowsAppRuntime.dll", EntryPoint = "WindowsAppRuntime_EnsureIsLoaded", ExactSpelling = true, CharSet = CharSet.Unicode)]
        [SuppressMessage("Interoperability", "SYSLIB1054:Use 'DllImportAttribute' instead of 'LibraryImportAttribute' to generate P/Invoke marshalling code at compile time", Justification = "Using DllImport for compatibility.")]
        internal static extern int WindowsAppRuntime_EnsureIsLoaded();
    }
}
