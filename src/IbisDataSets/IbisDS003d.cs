/*
 * Reuses IbisDS003b's three-character numeric field and train-protection category for a route
 * number, changing only the content text and the prefix, which becomes "zN". IbisDS003f builds on
 * it.
 */
using System;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003d : IbisDS003b
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_ROUTE_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "zN"; }
        }

        public IbisDS003d()
        {
        }

        public IbisDS003d(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
