/*
 * Routes activity results to the file-creation flow. Only the matching request code is handled,
 * and a non-OK result or missing data completes it with null, meaning cancelled.
 */
namespace DraneTro.Mobile;

using Android.App;
using Android.Content;

internal static class DranetroAndroidInteropHandler
{
    public static void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        // Must stay equal to DranetroAndroidInterop.CreateFileRequestCode.
        const int CreateFileRequestCode = 71001;
        if (requestCode != CreateFileRequestCode)
        {
            return;
        }

        DranetroAndroidInterop.CompleteCreateFileResult(
            resultCode == Result.Ok ? data?.Data : null
        );
    }
}
