/*
 * AddHotKey gives each hotkey an id, stores it in _hotKeys and registers it. A change to any of
 * its properties unregisters it and registers it again under the same id. Register and Unregister
 * keep _registered to the ids that Windows currently holds for the window handle. The hook added
 * in the constructor maps the id in each WM_HOTKEY message back to its HotKey.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Interop;

namespace GALSANIX.Services
{
    /// <summary>
    /// Registers hotkeys with Windows for a window (user32 RegisterHotKey) and reports WM_HOTKEY
    /// messages of the window as HotKeyPressed. A hotkey whose values change is unregistered and,
    /// if it is still enabled, registered again.
    /// </summary>
    public class HotKeyHost
    {
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// The Win32 error for a combination that is already taken. Any other failure of
        /// RegisterHotKey raises no event at all.
        /// </summary>
        private const int ERROR_HOTKEY_ALREADY_REGISTERED = 1409;

        private readonly IntPtr _handle;
        /// <summary>
        /// Keys are the ids passed to RegisterHotKey; they come back as wParam of WM_HOTKEY.
        /// </summary>
        private readonly Dictionary<int, HotKey> _hotKeys = new Dictionary<int, HotKey>();
        /// <summary>
        /// Only ids whose RegisterHotKey call succeeded, so Unregister touches nothing that Windows
        /// does not hold.
        /// </summary>
        private readonly HashSet<int> _registered = new HashSet<int>();

        public event EventHandler<HotKeyEventArgs> HotKeyRegistered;
        public event EventHandler<HotKeyEventArgs> HotKeyAlreadyRegistered;
        public event EventHandler<HotKeyEventArgs> HotKeyRemoved;
        public event EventHandler<HotKeyEventArgs> HotKeyPressed;

        public HotKeyHost(HwndSource source)
        {
            this._handle = source.Handle;
            source.AddHook(this.WndProc);
        }

        public void AddHotKey(HotKey hotKey)
        {
            // Ids run 1, 2, 3 as hotkeys are added. Nothing here removes an entry, so Count + 1
            // never repeats an id. Adding the same HotKey twice gives it two ids and two handlers.
            int id = this._hotKeys.Count + 1;
            this._hotKeys.Add(id, hotKey);
            // The handler captures id and is never detached. Any property change, even a change of
            // Name, re-registers the hotkey under the same id.
            hotKey.PropertyChanged += (sender, e) =>
            {
                this.Unregister(id);
                this.Register(id);
            };
            this.Register(id);
        }

        private void Register(int id)
        {
            HotKey hotKey = this._hotKeys[id];
            // A disabled hotkey is not added to _registered, so a later Unregister skips it and
            // raises no HotKeyRemoved.
            if (!hotKey.Enabled)
            {
                return;
            }
            // ModifierKeys is passed unconverted because its Alt, Control, Shift and Windows bits
            // match the modifier flags RegisterHotKey takes. KeyInterop turns the WPF Key into a
            // virtual-key code.
            if (RegisterHotKey(this._handle, id, (uint)hotKey.Modifiers, (uint)KeyInterop.VirtualKeyFromKey(hotKey.Key)))
            {
                this._registered.Add(id);
                this.HotKeyRegistered?.Invoke(this, new HotKeyEventArgs(hotKey));
            }
            else if (Marshal.GetLastWin32Error() == ERROR_HOTKEY_ALREADY_REGISTERED)
            {
                this.HotKeyAlreadyRegistered?.Invoke(this, new HotKeyEventArgs(hotKey));
            }
        }

        private void Unregister(int id)
        {
            // HashSet.Remove returns false for an id that is not registered. This makes Unregister
            // a no-op after a failed or skipped Register.
            if (!this._registered.Remove(id))
            {
                return;
            }
            UnregisterHotKey(this._handle, id);
            this.HotKeyRemoved?.Invoke(this, new HotKeyEventArgs(this._hotKeys[id]));
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // wParam carries the registration id. Other messages and unknown ids are left
            // unhandled for the next hook.
            if (msg == WM_HOTKEY && this._hotKeys.TryGetValue(wParam.ToInt32(), out HotKey hotKey))
            {
                this.HotKeyPressed?.Invoke(this, new HotKeyEventArgs(hotKey));
                handled = true;
            }
            return IntPtr.Zero;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }
}
