/*
 * Defines a data set with prefix "h" that carries one 16-character text, listed under the
 * passenger display category.
 */
using GALSANIX.Classes.IbisFields;
using System;
using System.Resources;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS134 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get
            {
                return Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP;
            }
        }

        [XmlIgnore]
        protected override string Prefix
        {
            get
            {
                return "h";
            }
        }

        protected override void AddCategories()
        {
            this.Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddLabels()
        {
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS004C);
        }

        protected override void AddFields()
        {
            // Length 16 with filler ' ' pads on the right to exactly 16 characters and cuts longer
            // text. An empty value still yields 16 spaces, so IsEmpty reports false.
            this.Fields.Add(new IbisStringField("", 16, 0, ' '));
        }

        public IbisDS134() : base()
        {

        }

        public IbisDS134(bool createDefault) : base(createDefault)
        {

        }
    }
}
