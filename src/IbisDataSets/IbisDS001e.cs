using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// Differs from IbisDS001d only in an eight-character text field; the prefix "lC" is the same.
    /// </summary>
    [Serializable]
    public class IbisDS001e : IbisDS001d
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "lC"; }
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 8, 0, '\0'));
        }

        public IbisDS001e()
        {
        }

        public IbisDS001e(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
