/*
 * Shows how much time is left until a target moment, in one chosen unit. The data is split on
 * semicolons. It is either an exact date with its format, an optional culture and an optional
 * unit, or a time span from now with an optional unit. A bad target or one already in the past is
 * logged at construction. Once the target has passed, the expiry is logged once and the text stays
 * empty.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;
using System.Globalization;
using System.Windows;

namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderCountdown : PlaceholderAbstract
    {
        private readonly DateTime DateTime;
        private readonly TimeSpanFormat Format;
        private string Output { get; set; }

        public PlaceholderCountdown(object data)
        {
            var hasAbsoluteValue = false;
            // With no data the parameters are 60 and m. 60 fails as a date in the m pattern, and
            // TimeSpan.TryParse reads a bare 60 as sixty days, which is then shown in minutes.
            var parameter = data == null ? new[] { "60", "m" } : data.ToString().Split(';');

            Data = data;
            Output = "";

            try
            {
                // First reading: parameter[0] is an exact date in the format parameter[1], using
                // the culture in parameter[2] or de-DE. With fewer than two parameters this
                // throws, and the exception is ignored.
                if (hasAbsoluteValue = DateTime.TryParseExact(parameter[0], parameter[1], new CultureInfo(parameter.Length > 2 ? parameter[2] : "de-DE"), DateTimeStyles.None, out DateTime))
                {
                    // The unit name is lowercased before parsing, so "H" selects h.
                    Format = (TimeSpanFormat)Enum.Parse(typeof(TimeSpanFormat), parameter.Length > 3 ? parameter[3].ToLower() : "m");
                }
            }
            catch (Exception)
            {
                // Ignore parsing exception
            }

            try
            {
                // Second reading, used only when no exact date was parsed: parameter[0] is a time
                // span, so "00:10:00" sets the target ten minutes from now, with the unit in
                // parameter[1].
                if (!hasAbsoluteValue && TimeSpan.TryParse(parameter[0], out TimeSpan timeSpan))
                {
                    DateTime = System.DateTime.Now + timeSpan;
                    Format = (TimeSpanFormat)Enum.Parse(typeof(TimeSpanFormat), parameter.Length > 1 ? parameter[1].ToLower() : "m");
                }
            }
            catch (Exception)
            {
                // Ignore parsing exception
            }

            // An unset target, a target already in the past, or no unit (Unset) stores error text
            // in Output. ToString then always returns empty.
            if (DateTime == System.DateTime.MinValue || DateTime < System.DateTime.Now || Format == TimeSpanFormat.Unset)
            {
                Output = string.Format(Resources.PLACEHOLDER_COUNTDOWN_ERROR_INVALID_FORMAT, Data);
                Logger.Logger.Error(Output);

                return;
            }

            Output = "";
        }

        public override void Refresh()
        {
            _ = ToString();
        }

        public override string ToString()
        {
            // An expired countdown also sets Output, so its notice is logged once and later calls
            // stop at this check.
            if (!string.IsNullOrEmpty(Output) || DateTime == System.DateTime.MinValue)
            {
                return "";
            }
            else if (DateTime >= System.DateTime.Now)
            {
                // The remaining time is taken from ticks; for example, 100 seconds left in unit m
                // is 1.67 minutes, shown as 2.
                return FormattedDateTime(new TimeSpan((DateTime).Ticks - System.DateTime.Now.Ticks));
            }

            Output = string.Format(Resources.PLACEHOLDER_COUNTDOWN_EXPIRED, Data);

            // The expiry notice is added to the log through the application's dispatcher.
            Application.Current.Dispatcher.Invoke(() => { Logger.Logger.Info(Output); });

            return "";
        }

        private string FormattedDateTime(TimeSpan span)
        {
            switch (Format)
            {
                case TimeSpanFormat.t:
                    return span.Ticks.ToString();
                case TimeSpanFormat.s:
                    return span.TotalSeconds.ToString("F0");
                case TimeSpanFormat.m:
                    return span.TotalMinutes.ToString("F0");
                case TimeSpanFormat.h:
                    return span.TotalHours.ToString("F0");
                case TimeSpanFormat.d:
                    return span.TotalDays.ToString("F0");
                default:
                    // Any other format value gives days.hh:mm:ss, for example 1.02:03:04.
                    return $"{span.Days}.{span.Hours:00}:{span.Minutes:00}:{span.Seconds:00}";
            }
        }
    }
}
