/*
 * Cycles through semicolon-separated entries, moving to the next one on each Refresh and wrapping
 * after the last. Before the first Refresh the index is -1 and the text is empty.
 */
using GALSANIX.Properties;

namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderStack : PlaceholderAbstract
    {
        private int Index { get; set; }

        public PlaceholderStack(object data)
        {
            Index = -1;
            Data = data == null ? new string[1] : data.ToString().Split(';');
        }

        public override void Refresh()
        {
            if (!(Data is string[] data))
            {
                return;
            }

            // With "a;b;c", successive Refresh calls show a, b, c, a.
            Index = Index + 1 >= data.Length ? 0 : Index + 1;

            _ = ToString();
        }

        public override string ToString()
        {
            return !(Data is string[] data) || Index <= -1 ? "" : data[Index];
        }
    }
}
