/*
 * Widens IbisDS003d's route number to six numeric characters, right aligned and filled with '0'.
 * Content and Prefix are overridden with the same values IbisDS003d already returns, and the
 * train-protection category is inherited from IbisDS003b.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003f : IbisDS003d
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

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 6, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS003f()
        {
        }

        public IbisDS003f(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
