using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Wexclipper
{
    /// <summary>
    /// Reports key presses with KeyDown and KeyUp; a handler that sets e.Handled swallows the key.
    /// On Windows it is a global low-level keyboard hook, so that the keys work while the program sits in the tray.
    /// Mono has no user32: there the keys come from the program's own windows through a message filter.
    /// </summary>
    class KeyboardHook : IMessageFilter
    {
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;

        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// Mono is recognised by its runtime type being present.
        /// </summary>
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        // kept in a field so that the garbage collector leaves the delegate alive while it is hooked
        private readonly LowLevelKeyboardProc hookProc;
        private IntPtr hook = IntPtr.Zero;

        public KeyboardHook()
        {
            if (IsMono)
            {
                // A message filter sees only messages for this program's threads, so the keys work
                // only while one of its windows has the focus.
                Application.AddMessageFilter(this);
                return;
            }
            hookProc = HookProc;
            // Thread id 0 hooks every thread on the desktop. On failure hook stays zero and Unhook
            // does nothing.
            hook = SetWindowsHookEx(WH_KEYBOARD_LL, hookProc, GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);
        }

        public void Unhook()
        {
            if (IsMono)
            {
                Application.RemoveMessageFilter(this);
            }
            else if (hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hook);
                // Reset so that a second Unhook does not unhook again.
                hook = IntPtr.Zero;
            }
        }

        private IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // the first field of KBDLLHOOKSTRUCT is the virtual key code
            if (nCode >= 0 && Raise((int)wParam, (Keys)Marshal.ReadInt32(lParam)))
            {
                // A nonzero result keeps the key from later hooks and from the target window.
                return (IntPtr)1;
            }
            return CallNextHookEx(hook, nCode, wParam, lParam);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // For key messages wParam holds the virtual key in its low 16 bits. Other messages
            // make Raise return false and go through.
            return Raise(m.Msg, (Keys)(m.WParam.ToInt64() & 0xFFFF));
        }

        /// <summary>
        /// Raises KeyDown or KeyUp for a key message. Returns true if a handler swallowed the key.
        /// </summary>
        private bool Raise(int message, Keys key)
        {
            // The SYS variants arrive while Alt is held or for F10, so they count as key presses
            // too.
            KeyEventHandler handler = message == WM_KEYDOWN || message == WM_SYSKEYDOWN ? KeyDown
                                    : message == WM_KEYUP || message == WM_SYSKEYUP ? KeyUp : null;
            if (handler == null)
            {
                return false;
            }
            KeyEventArgs e = new KeyEventArgs(key | Control.ModifierKeys);
            handler(this, e);
            return e.Handled;
        }
    }
}
