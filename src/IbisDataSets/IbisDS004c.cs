/*
 * Defines the next-stop text data set with prefix "eT", shown under passenger display, tickets and
 * diagnostics. It has one space-filled text field and one hint label. IbisDS009neu derives from it
 * and inherits the content and categories.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS004c : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "eT"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_TICKETS);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        /// <summary>
        /// IbisDS009neu calls this through base.AddLabels and appends its length hints after this
        /// label.
        /// </summary>
        protected override void AddLabels()
        {
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS004C);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 0, 4, ' '));
        }

        public IbisDS004c()
        {
        }

        public IbisDS004c(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
