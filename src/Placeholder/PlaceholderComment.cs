/*
 * A placeholder that always shows empty text, whatever data it gets; Refresh changes nothing.
 */
namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderComment : PlaceholderAbstract
    {
        public PlaceholderComment(object data)
        {
            Data = "";
        }

        public override void Refresh()
        {
            _ = ToString();
        }
    }
}
