/*
 * Takes IbisDS001d as its base but swaps in the prefix "zL" and a single four-character numeric
 * field, right aligned with '0' as fill character. Everything else is inherited from IbisDS001d.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003g : IbisDS001d
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "zL"; }
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 4, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS003g()
        {
        }

        public IbisDS003g(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
