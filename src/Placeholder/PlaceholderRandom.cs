/*
 * Draws a new random integer between two inclusive bounds each time its text is read. The bounds
 * come from semicolon-separated integers, or 0 and 100 when no data is given. Refresh only reads
 * the text, so each ToString call gives a fresh draw.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;

namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderRandom : PlaceholderAbstract
    {
        protected static Random Random = new Random();

        public PlaceholderRandom(object data)
        {
            var dataArray = new int[0];

            if (data == null)
            {
                dataArray = new[] { 0, 100 };
            }
            else
            {
                foreach (var parameter in data.ToString().Split(';'))
                {
                    try
                    {
                        // The array grows before each part is converted, so a part that fails to
                        // convert stays 0 in its place.
                        Array.Resize(ref dataArray, dataArray.Length + 1);
                        dataArray[dataArray.Length - 1] = Convert.ToInt32(parameter);
                    }
                    catch (Exception e)
                    {
                        Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_GETINSTANCE, "Random"), e.Message);
                    }
                }
            }

            // A single bound is paired with 1 and sorted, so "6" draws from 1 to 6 and "0" draws
            // from 0 to 1.
            if (dataArray.Length == 1)
            {
                Array.Resize(ref dataArray, dataArray.Length + 1);
                dataArray[dataArray.Length - 1] = 1;
                Array.Sort(dataArray);
            }

            /*                                 Max is exclusive, so nothing would ever be drawn
             * Draw from [the lower bound (dataArray[0])] up to [next higher value (dataArray[1]) + 1)]. */
            dataArray[1]++;

            Data = dataArray;
        }

        public override void Refresh()
        {
            _ = ToString();
        }

        public override string ToString()
        {
            // Random.Next needs the first bound to be no greater than the second; the default
            // bounds 0 and 101 give results from 0 to 100.
            return !(Data is int[] dataArray) ? "" : Random.Next(dataArray[0], dataArray[1]).ToString();
        }
    }
}
