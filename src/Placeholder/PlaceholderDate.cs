/*
 * Shows the current date and time using a .NET format string and a culture. The data is split on
 * semicolons into format and culture. No data gives the general "g" format, and a missing culture
 * becomes de-DE. A bad format or culture name is logged on each ToString and gives empty text.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;
using System.Globalization;

namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderDate : PlaceholderAbstract
    {
        public PlaceholderDate(object data)
        {
            var dateArray = data == null ? new[] { "g" } : data.ToString().Split(';');

            if (dateArray.Length == 1)
            {
                Array.Resize(ref dateArray, dateArray.Length + 1);
                dateArray[dateArray.Length - 1] = "de-DE";
            }

            Data = dateArray;
        }

        public override void Refresh()
        {
            _ = ToString();
        }

        public override string ToString()
        {
            try
            {
                // For example, "yyyy-MM-dd;en-US" shows the current date in year-month-day order.
                return !(Data is string[] dateArray)
                    ? ""
                    : DateTime.Now.ToString(dateArray[0], new CultureInfo(dateArray[1]));
            }
            catch (Exception e)
            {
                Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_TOSTRING, "Date"), e.Message);
            }

            return "";
        }
    }
}
