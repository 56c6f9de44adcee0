/*
 * Reuses the IbisDS001a data set unchanged except for its output prefix, which becomes "qE". Both
 * constructors only forward to the base class.
 */
using System;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS001aneu : IbisDS001a
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "qE"; }
        }

        public IbisDS001aneu()
        {
        }

        public IbisDS001aneu(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
