/*
 * Reports user activity on Windows from keyboard, mouse, wheel and pointer input in two ways. A
 * message hook on the calling thread sees input messages as they are taken from the queue. Routed
 * XAML handlers on the window's root content also receive events that controls already handled. If
 * the window has no content yet, the handlers are added on the first activation that has content.
 */
using System.Runtime.InteropServices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using DraneTro.Lib.Services;
using Window = Microsoft.UI.Xaml.Window;

namespace DraneTro.Mobile.Services.Idle;

public static class WindowActivityCapture
{
    private const int WH_GETMESSAGE = 3;
    private const int PM_REMOVE = 1;

    private const uint WM_KEYDOWN = 0x0100;
    private const uint WM_SYSKEYDOWN = 0x0104;
    private const uint WM_LBUTTONDOWN = 0x0201;
    private const uint WM_RBUTTONDOWN = 0x0204;
    private const uint WM_MBUTTONDOWN = 0x0207;
    private const uint WM_MOUSEWHEEL = 0x020A;
    private const uint WM_XBUTTONDOWN = 0x020B;
    private const uint WM_MOUSEHWHEEL = 0x020E;
    private const uint WM_POINTERDOWN = 0x0246;
    private const uint WM_POINTERWHEEL = 0x024E;
    private const uint WM_POINTERHWHEEL = 0x024F;

    private delegate nint HookProc(int code, nint wParam, nint lParam);

    /// <summary>
    /// Kept in a static field so the delegate handed to native code is not garbage-collected while
    /// the hook is installed.
    /// </summary>
    private static HookProc? _hookProc;
    private static nint _hook;

    [DllImport("user32.dll", SetLastError = true)]
    private static extern nint SetWindowsHookEx(int idHook, HookProc lpfn, nint hMod, uint dwThreadId);

    [DllImport("user32.dll")]
    private static extern nint CallNextHookEx(nint hhk, int nCode, nint wParam, nint lParam);

    [DllImport("kernel32.dll")]
    private static extern uint GetCurrentThreadId();

    public static void Attach(Window window)
    {
        InstallThreadHook();

        if (window.Content is { } root)
        {
            AttachRoot(root);
            return;
        }

        // The handler stays subscribed until an activation finds content, then removes itself.
        window.Activated += OnFirstActivated;
    }

    private static void OnFirstActivated(object sender, WindowActivatedEventArgs args)
    {
        if (sender is not Window window || window.Content is not { } root)
        {
            return;
        }

        window.Activated -= OnFirstActivated;

        AttachRoot(root);
    }

    private static void AttachRoot(UIElement root)
    {
        // handledEventsToo makes input count even when a control marks the event handled.
        root.AddHandler(UIElement.PointerPressedEvent, PointerHandler, handledEventsToo: true);
        root.AddHandler(UIElement.PointerWheelChangedEvent, PointerHandler, handledEventsToo: true);
        root.AddHandler(UIElement.KeyDownEvent, KeyHandler, handledEventsToo: true);
    }

    private static void InstallThreadHook()
    {
        // Installed once, watching only the message queue of the thread that first calls Attach.
        if (_hook != nint.Zero)
        {
            return;
        }

        _hookProc = OnMessage;
        _hook = SetWindowsHookEx(WH_GETMESSAGE, _hookProc, nint.Zero, GetCurrentThreadId());
    }

    private static nint OnMessage(int code, nint wParam, nint lParam)
    {
        // A negative code must be passed on untouched. PM_REMOVE counts each message once, when it
        // is removed rather than merely peeked. The message field of the MSG structure follows the
        // window handle, so it is read at offset nint.Size.
        if (code >= 0
            && wParam == PM_REMOVE
            && lParam != nint.Zero
            && IsUserInput((uint)Marshal.ReadInt32(lParam, nint.Size)))
        {
            UserActivityReporter.Report();
        }

        // The chain is always continued, so other hooks and normal message handling are
        // unaffected.
        return CallNextHookEx(_hook, code, wParam, lParam);
    }

    private static bool IsUserInput(uint message)
        => message is WM_KEYDOWN
            or WM_SYSKEYDOWN
            or WM_LBUTTONDOWN
            or WM_RBUTTONDOWN
            or WM_MBUTTONDOWN
            or WM_MOUSEWHEEL
            or WM_XBUTTONDOWN
            or WM_MOUSEHWHEEL
            or WM_POINTERDOWN
            or WM_POINTERWHEEL
            or WM_POINTERHWHEEL;

    private static readonly PointerEventHandler PointerHandler =
        (_, _) => UserActivityReporter.Report();

    private static readonly KeyEventHandler KeyHandler =
        (_, _) => UserActivityReporter.Report();
}
