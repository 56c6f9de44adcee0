/*
 * Defines a second form of the "zA" destination data set. It has two free text fields and two
 * parameters that go into the prefix rather than the field data. AddPrefix writes the class
 * prefix, then parameter 0 (starting as "A"), then parameter 1, in front of the data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003h : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_DESTINATION; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "zA"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }

        protected override void AddLabels()
        {
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003H);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003H_PARAM1_VALUE1);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003H_PARAM1_VALUE2);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003H_PARAM2_VALUE1);
        }

        /// <summary>
        /// Both text fields pass zero for both length arguments and '\0' as fill character, whereas
        /// IbisDS003a's line fields pass 0 and 16 with a space.
        /// </summary>
        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 0, 0, '\0'));
            Fields.Add(new IbisStringField("", 0, 0, '\0'));
        }

        protected override void AddParameters()
        {
            Parameter.Add(new IbisStringField("A", 0, 0, '\0'));
            Parameter.Add(new IbisNumericField("", 0, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS003h()
        {
        }

        public IbisDS003h(bool createDefault)
            : base(createDefault)
        {
        }

        /// <summary>
        /// Each parameter is joined through its ToString. InsertRange at index 0 puts the result
        /// before anything data already holds.
        /// </summary>
        protected override void AddPrefix(ref List<char> data)
        {
            data.InsertRange(0, Prefix + Parameter[0] + Parameter[1]);
        }
    }
}
