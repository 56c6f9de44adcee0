/*
 * Holds a named key combination and an Enabled flag. Every setter raises PropertyChanged, and
 * HotKeyHost answers each of these by unregistering and registering again. Equals compares all
 * four values, while GetHashCode leaves Enabled out.
 */
using GALSANIX.MVVM;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace GALSANIX.Services
{
    /// <summary>
    /// A key combination that works system-wide while Enabled. It is kept in the settings as XML,
    /// and HotKeyHost registers it again whenever one of its values changes.
    /// </summary>
    [Serializable]
    public class HotKey : BindableBase
    {
        private string _name;
        private Key _key;
        private ModifierKeys _modifiers;
        private bool _enabled;

        public string Name
        {
            get => this._name;
            set
            {
                this._name = value;
                // Raised even when the value is unchanged, so any assignment makes a subscribed
                // HotKeyHost register the hotkey again.
                this.OnPropertyChanged();
            }
        }

        public Key Key
        {
            get => this._key;
            set
            {
                this._key = value;
                this.OnPropertyChanged();
            }
        }

        public ModifierKeys Modifiers
        {
            get => this._modifiers;
            set
            {
                this._modifiers = value;
                this.OnPropertyChanged();
            }
        }

        public bool Enabled
        {
            get => this._enabled;
            set
            {
                this._enabled = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The combination as the log shows it, e.g. "Ctrl+Alt+F5".
        /// </summary>
        public override string ToString()
        {
            List<string> parts = new List<string>();
            // Names come in the fixed order Ctrl, Alt, Shift, Win, whatever the flag order.
            // Modifiers Alt|Control with Key F5 gives "Ctrl+Alt+F5", and no modifiers gives just
            // the key name.
            if (this.Modifiers.HasFlag(ModifierKeys.Control)) parts.Add("Ctrl");
            if (this.Modifiers.HasFlag(ModifierKeys.Alt)) parts.Add("Alt");
            if (this.Modifiers.HasFlag(ModifierKeys.Shift)) parts.Add("Shift");
            if (this.Modifiers.HasFlag(ModifierKeys.Windows)) parts.Add("Win");
            parts.Add(this.Key.ToString());
            return string.Join("+", parts);
        }

        public override bool Equals(object obj)
        {
            // Equality is by value, so two separate instances with the same four values are equal.
            return obj is HotKey other && this.Name == other.Name && this.Key == other.Key && this.Modifiers == other.Modifiers && this.Enabled == other.Enabled;
        }

        public override int GetHashCode()
        {
            // Enabled is not hashed, which still keeps equal objects at equal hashes. The key is
            // shifted by 4 so it stays clear of the ModifierKeys bits Alt=1, Control=2, Shift=4,
            // Windows=8.
            return (this.Name?.GetHashCode() ?? 0) ^ ((int)this.Key << 4) ^ (int)this.Modifiers;
        }
    }
}
