/*
 * Base for placeholders whose text ToString builds from a Data object. GetInstance picks a
 * subclass by name from the first parameter and passes the second one, if there is one, to the
 * subclass constructor. Any failure is logged and gives null.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;

namespace GALSANIX.Classes.Placeholder
{
    public abstract class PlaceholderAbstract
    {
        protected object Data { get; set; }

        public abstract void Refresh();

        public override string ToString()
        {
            return Data.ToString();
        }

        public static PlaceholderAbstract GetInstance(string[] parameter)
        {
            try
            {
                // For example, "Counter" and "1;5" load PlaceholderCounter from this namespace and
                // pass it "1;5".
                Type type = Type.GetType($"{typeof(PlaceholderAbstract).Namespace}.Placeholder{parameter[0]}");

                return (PlaceholderAbstract)Activator.CreateInstance(type, parameter.Length > 1 ? parameter[1] : null);
            }
            catch (Exception e)
            {
                Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_GETINSTANCE, parameter[0]), e.Message);
            }

            return null;
        }
    }
}
