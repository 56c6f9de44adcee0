/*
 * A counter that steps from a lower bound to an upper bound and then wraps back, moving once on
 * each Refresh. Data holds the bounds parsed from semicolon-separated integers, or 1 and 999 when
 * no data is given.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;

namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderCounter : PlaceholderAbstract
    {
        private int? Counter { get; set; }

        public PlaceholderCounter(object data)
        {
            var dataArray = new int[0];

            if (data == null)
            {
                dataArray = new[] { 1, 999 };
            }
            else
            {
                foreach (string parameter in data.ToString().Split(';'))
                {
                    try
                    {
                        // The array grows before each part is converted, so a part that fails to
                        // convert stays 0 and keeps its position: "x;5" gives 0 and 5.
                        Array.Resize(ref dataArray, dataArray.Length + 1);
                        dataArray[dataArray.Length - 1] = Convert.ToInt32(parameter);
                    }
                    catch (Exception e)
                    {
                        Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_GETINSTANCE, "Counter"), e.Message);
                    }
                }
            }

            // A single bound is paired with 1 and sorted, so "5" gives 1..5 and "-3" gives -3..1.
            if (dataArray.Length == 1)
            {
                Array.Resize(ref dataArray, dataArray.Length + 1);
                dataArray[dataArray.Length - 1] = 1;
                Array.Sort(dataArray);
            }

            // null means not started. ToString shows 0 until the first Refresh jumps to the lower
            // bound.
            Counter = null;
            Data = dataArray;
        }

        public override void Refresh()
        {
            if (!(Data is int[] counterData))
            {
                return;
            }

            // For example, bounds 1..3 give 1, 2, 3, 1, and bounds 0..2 give 0, 1, 2, 0.
            Counter = Counter == null || Counter >= counterData[1] ? counterData[0] : Counter + 1;
        }

        public override string ToString()
        {
            return (Counter ?? 0).ToString();
        }
    }
}
