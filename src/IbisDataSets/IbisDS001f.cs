/*
 * Narrows IbisDS001d to one seven-character text field with '\0' as fill character and changes its
 * prefix to "lB". The sibling IbisDS001e uses eight characters instead.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS001f : IbisDS001d
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "lB"; }
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 7, 0, '\0'));
        }

        public IbisDS001f()
        {
        }

        public IbisDS001f(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
