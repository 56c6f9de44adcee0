/*
 * Sends the current template through a callback given by the owner. It sends at once whenever Data
 * is set to a different value, and again on each timer tick while continuous sending is on. The
 * timer keeps its interval in milliseconds, but SendInterval shows and takes whole seconds.
 */
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.MVVM;
using System;
using System.Runtime.CompilerServices;
using System.Timers;

namespace GALSANIX.Classes.IbisSender
{
    public class IbisSender : BindableBase
    {
        private readonly Timer _timer = new Timer();
        private readonly Action _callback;
        private IbisTemplate _data = new IbisTemplate();

        public int SendInterval
        {
            get => Convert.ToInt32(_timer.Interval / 1_000);
            set
            {
                // The timer holds milliseconds, so a value of 5 is compared with 5,000.
                if (_timer.Interval.Equals(value * 1_000))
                {
                    return;
                }

                if (value > 0)
                {
                    _timer.Interval = value * 1_000;
                }
                else
                {
                    // Zero or a negative value stops continuous sending and leaves the old
                    // interval in place.
                    SendContinuous = false;
                }

                OnPropertyChanged();
            }
        }

        public bool SendContinuous
        {
            get => _timer.Enabled;
            set
            {
                if (_timer.Enabled.Equals(value))
                {
                    return;
                }

                _timer.Enabled = value;
                OnPropertyChanged();
            }
        }

        public IbisTemplate Data
        {
            get => _data;
            set
            {
                // Setting an equal template again does nothing; when the current value is null,
                // any new value is taken.
                if (_data != null && _data.Equals(value))
                {
                    return;
                }

                _data = value;
                OnPropertyChanged();

                // Switching the timer off and on restarts its countdown, so the next tick comes a
                // full interval after this send.
                if (_timer.Enabled)
                {
                    _timer.Enabled = false;
                    _timer.Enabled = true;
                }

                _callback.Invoke();
            }
        }

        public IbisSender(int interval, Action callback)
        {
            _timer.AutoReset = true;
            _timer.Enabled = false;
            _timer.Elapsed += OnTimerElapsed;

            _callback = callback;
            SendInterval = interval;
            // An interval of zero or less leaves the timer stopped.
            SendContinuous = interval > 0;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Ticks while there is no data send nothing.
            if (Data != null)
            {
                _callback.Invoke();
            }
        }
    }
}
