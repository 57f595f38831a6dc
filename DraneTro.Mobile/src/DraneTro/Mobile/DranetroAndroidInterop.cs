/*
 * Shares files through the Android share sheet and opens text tickets for preview, wrapping each
 * step in Android intents. ShareFileWithChooserAsync turns a local path into a FileProvider
 * content URI and launches a chooser. OpenPrintPreviewAsync has two paths. A plain local path is
 * copied into a user-picked document and then opened in a viewer. Any URI is instead wrapped in a
 * view intent and chooser. The copy path sends an ACTION_CREATE_DOCUMENT request and awaits the
 * static completion source. DranetroAndroidInteropHandler.OnActivityResult fills that source
 * through CompleteCreateFileResult, so only one picker request can be pending at a time.
 */
using System.Diagnostics;
using Android.App;
using Android.Net;
using Android.OS;
using AndroidX.Core.Content;
using AndroidUri = Android.Net.Uri;
using Application = Android.App.Application;
using Microsoft.Maui.Storage;

namespace DraneTro.Mobile;

internal static class DranetroAndroidInterop
{
    /// <summary>
    /// Must match the request code checked in DranetroAndroidInteropHandler.OnActivityResult, or the
    /// picker result never completes the pending task.
    /// </summary>
    private const int CreateFileRequestCode = 71001;
    /// <summary>
    /// Non-null only while a local-path preview waits for the document picker. The finally block
    /// clears it, so a late result that arrives with nothing pending is dropped by
    /// CompleteCreateFileResult's null-conditional call.
    /// </summary>
    private static TaskCompletionSource<AndroidUri?>? _createFileCompletionSource;

    internal static Task<bool> ShareFileWithChooserAsync(
        string? title,
        string filePath,
        string? mimeType,
        string? subject)
    {
        // Each failure returns an already completed false task instead of throwing. The method
        // never awaits; the Task only gives callers an async shape.
        if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
        {
            return Task.FromResult(false);
        }

        var fileInfo = new Java.IO.File(filePath);
        if (!fileInfo.Exists())
        {
            return Task.FromResult(false);
        }

        var context = Application.Context;
        if (context is null)
        {
            return Task.FromResult(false);
        }

        // GetUriForFile only maps files under the roots configured for this provider authority and
        // throws otherwise; this method does not catch that.
        var authority = context.PackageName + ".fileprovider";
        var uri = FileProvider.GetUriForFile(context, authority, fileInfo);
        if (uri is null)
        {
            return Task.FromResult(false);
        }

        var shareIntent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
        // A missing MIME type becomes the wildcard, so any receiving app can be offered.
        shareIntent.SetType(string.IsNullOrWhiteSpace(mimeType) ? "*/*" : mimeType);
        shareIntent.PutExtra(Android.Content.Intent.ExtraStream, uri);
        // NewTask is required because the activity is started from the application context rather
        // than an Activity. The read grant lets the receiver open the content URI.
        shareIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
        shareIntent.AddFlags(Android.Content.ActivityFlags.NewTask);

        if (!string.IsNullOrWhiteSpace(subject))
        {
            shareIntent.PutExtra(Android.Content.Intent.ExtraSubject, subject);
        }

        // Only a null title gets the default; an empty string is passed through unchanged.
        var chooserIntent = Android.Content.Intent.CreateChooser(shareIntent, title ?? "Compartir PDF");
        if (chooserIntent is null)
        {
            return Task.FromResult(false);
        }

        // The flags are repeated here because the chooser, not the inner share intent, is the
        // intent actually started.
        chooserIntent.AddFlags(Android.Content.ActivityFlags.NewTask);
        chooserIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);

        // True means the chooser was launched, not that anything was shared.
        context.StartActivity(chooserIntent);
        return Task.FromResult(true);
    }

    internal static async Task<bool> OpenPrintPreviewAsync(string fileUri, string? mimeType)
    {
        _ = mimeType;

        // A foreground Activity is required because the picker result comes back through
        // StartActivityForResult on it.
        var activity = Platform.CurrentActivity;
        if (activity is null || string.IsNullOrWhiteSpace(fileUri))
        {
            return false;
        }

        // For example, ".../cache/ticket" gives "ticket" and then "ticket.txt". A source ending in
        // a separator yields an empty name and gets a timestamped one.
        var fileName = Path.GetFileName(fileUri);
        if (string.IsNullOrWhiteSpace(fileName))
        {
            fileName = $"dranetro-ticket-{DateTime.Now:yyyyMMddHHmmss}.txt";
        }

        if (!fileName.Contains('.', StringComparison.Ordinal))
        {
            fileName = $"{fileName}.txt";
        }

        var source = fileUri;
        var isContentSource = source.StartsWith("content://", StringComparison.OrdinalIgnoreCase);
        var isLocalPathSource = !isContentSource
            && !source.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
            && !source.Contains("://", StringComparison.Ordinal);

        if (isLocalPathSource)
        {
            // Relative paths resolve against the MAUI cache directory, so "t1.txt" becomes
            // CacheDirectory/t1.txt.
            var resolvedPath = Path.IsPathRooted(source)
                ? source
                : Path.Combine(FileSystem.CacheDirectory, source);

            if (!File.Exists(resolvedPath))
            {
                Debug.WriteLine($"[DraneTroTicketExportService][android] Archivo no encontrado: {resolvedPath}");
                return false;
            }

            // The whole file is read into memory before the picker opens; the bytes written later
            // are this snapshot.
            var byteContent = await File.ReadAllBytesAsync(resolvedPath);
            // RunContinuationsAsynchronously keeps the rest of this method from running inline
            // inside OnActivityResult when the handler completes the task.
            _createFileCompletionSource = new TaskCompletionSource<AndroidUri?>(TaskCreationOptions.RunContinuationsAsynchronously);

            try
            {
                // The document type is fixed to text/plain whatever mimeType says.
                var createIntent = new Android.Content.Intent(Android.Content.Intent.ActionCreateDocument);
                createIntent.SetType("text/plain");
                createIntent.AddCategory(Android.Content.Intent.CategoryOpenable);
                createIntent.PutExtra(Android.Content.Intent.ExtraTitle, fileName);
                createIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
                createIntent.AddFlags(Android.Content.ActivityFlags.GrantWriteUriPermission);

                activity.StartActivityForResult(createIntent, CreateFileRequestCode);
                // Completes with the chosen URI, or with null when the user cancels or the result
                // carries no data.
                var createdUri = await _createFileCompletionSource.Task;
                if (createdUri is null)
                {
                    Debug.WriteLine("[DraneTroTicketExportService][android] Selección de destino cancelada.");
                    return false;
                }

                // The stream is disposed when the try block exits, after the viewer has been
                // started; the explicit flush pushes the bytes out before that.
                await using var outputStream = activity.ContentResolver?.OpenOutputStream(createdUri);
                if (outputStream is null)
                {
                    Debug.WriteLine("[DraneTroTicketExportService][android] No se pudo abrir stream de destino.");
                    return false;
                }

                await outputStream.WriteAsync(byteContent, 0, byteContent.Length);
                await outputStream.FlushAsync();

                var viewIntent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                viewIntent.SetDataAndType(createdUri, "text/plain");
                viewIntent.AddFlags(Android.Content.ActivityFlags.NewTask);
                viewIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);

                // When an app resolves the view intent it is started directly; otherwise it is
                // wrapped in a chooser titled with the file name.
                var openChooser = activity.PackageManager?.ResolveActivity(viewIntent, 0) is null
                    ? Android.Content.Intent.CreateChooser(viewIntent, fileName)
                    : viewIntent;

                if (openChooser is null)
                {
                    Debug.WriteLine("[DraneTroTicketExportService][android] No hay app para abrir archivo generado.");
                    return false;
                }

                Debug.WriteLine($"[DraneTroTicketExportService][android] Archivo persistido: {createdUri}");
                activity.StartActivity(openChooser);
                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[DraneTroTicketExportService][android] Error en vista previa: {ex}");
                return false;
            }
            finally
            {
                // Runs on every exit path, including cancel and exceptions, so the next call
                // starts with no pending request.
                _createFileCompletionSource = null;
            }
        }

        // The existence-based fallback runs only when Parse yields null.
        var fileUriObj = AndroidUri.Parse(fileUri)
            ?? (!string.IsNullOrWhiteSpace(fileUri) && File.Exists(fileUri)
                ? new Java.IO.File(fileUri) is Java.IO.File javaFile && javaFile.Exists()
                    ? AndroidUri.FromFile(javaFile)
                    : null
                : null);
        if (fileUriObj is null)
        {
            Debug.WriteLine($"[DraneTroTicketExportService][android] URI inválida o archivo inexistente: {fileUri}");
            return false;
        }

        Android.Content.Intent? previewIntent = null;

        try
        {
            // From API 24 a file URI cannot leave the app, so it is shared as a content URI through
            // the same FileProvider authority used for sharing.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N
                && string.Equals(fileUriObj.Scheme, "file", StringComparison.OrdinalIgnoreCase)
                && fileUriObj.Path is not null)
            {
                // If the provider returns null, the original file URI is kept.
                fileUriObj = FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", new Java.IO.File(fileUriObj.Path)) ?? fileUriObj;
            }

            // From API 24 the text/plain opener intent is used. Because it never returns null, the
            // caller's mimeType only matters below API 24.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                previewIntent = BuildFileOpenerIntentPrint(fileUriObj);
            }

            if (previewIntent is null)
            {
                previewIntent = BuildViewDocumentIntentPrint(fileUriObj, mimeType);
            }

            // The chooser is always shown in this branch, titled with the derived file name.
            var chooserIntent = Android.Content.Intent.CreateChooser(previewIntent, fileName);
            if (chooserIntent is null)
            {
                Debug.WriteLine("[DraneTroTicketExportService][android] No se pudo crear chooser.");
                return false;
            }

            chooserIntent.AddFlags(Android.Content.ActivityFlags.NewTask);
            chooserIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
            Debug.WriteLine($"[DraneTroTicketExportService][android] Preparando vista previa para: {fileUriObj}");

            activity.StartActivity(chooserIntent);
            return true;
        }
        catch (Exception ex)
        {
            Debug.WriteLine($"[DraneTroTicketExportService][android] Error en vista previa: {ex}");
            return false;
        }
    }

    /// <summary>
    /// Called from DranetroAndroidInteropHandler.OnActivityResult. TrySetResult ignores any second
    /// completion of the same source.
    /// </summary>
    internal static void CompleteCreateFileResult(AndroidUri? retorno)
    {
        _createFileCompletionSource?.TrySetResult(retorno);
    }

    /// <summary>
    /// The type is always text/plain, whatever the caller passed.
    /// </summary>
    private static Android.Content.Intent BuildFileOpenerIntentPrint(AndroidUri uri)
    {
        var openerIntent = new Android.Content.Intent("android.intent.action.VIEW");
        openerIntent.AddCategory("android.intent.category.DEFAULT");
        openerIntent.SetDataAndType(uri, "text/plain");
        openerIntent.AddFlags(Android.Content.ActivityFlags.NewTask);
        openerIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
        return openerIntent;
    }

    /// <summary>
    /// Grants read, write and persistable URI access together, unlike the opener intent, which
    /// grants read only.
    /// </summary>
    private static Android.Content.Intent BuildViewDocumentIntentPrint(AndroidUri fileUriObj, string? mimeType)
    {
        return new Android.Content.Intent(Android.Content.Intent.ActionView)
            .SetDataAndType(fileUriObj, string.IsNullOrWhiteSpace(mimeType) ? "*/*" : mimeType)
            .SetFlags(
                Android.Content.ActivityFlags.NewTask
                | Android.Content.ActivityFlags.GrantReadUriPermission
                | Android.Content.ActivityFlags.GrantWriteUriPermission
                | Android.Content.ActivityFlags.PersistableGrantUriPermission
            );
    }
}
