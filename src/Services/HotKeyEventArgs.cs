/*
 * Carries to its handlers the HotKey that a HotKeyHost event concerns.
 */
using System;

namespace GALSANIX.Services
{
    public class HotKeyEventArgs : EventArgs
    {
        public HotKey HotKey { get; }

        public HotKeyEventArgs(HotKey hotKey)
        {
            this.HotKey = hotKey;
        }
    }
}
