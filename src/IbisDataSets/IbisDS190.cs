/*
 * Takes everything from IbisDS005 except the prefix, "cU", and the field data. The field data is
 * the current local time as six digits, HHmmss, so at 14:05:09 it appends "140509".
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS190 : IbisDS005
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "cU"; }
        }

        public IbisDS190()
        {
        }

        public IbisDS190(bool createDefault)
            : base(createDefault)
        {
        }

        protected override void AddFieldData(ref List<char> data)
        {
            data.AddRange(DateTime.Now.ToString("HHmmss"));
        }
    }
}
