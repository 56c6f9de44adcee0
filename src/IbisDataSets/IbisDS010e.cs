/*
 * Sends a delay as a sign followed by a three-character number under prefix "xI". AddFieldData
 * joins both fields, pads the result against the first field, and inserts it at the start of the
 * data rather than appending it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS010e : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_DELAY; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "xI"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddLabels()
        {
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS010E_SIGN);
            Labels.Add(Content + "...");
        }

        protected override void AddFields()
        {
            // The first field takes one character from the set '+' and '-'. The second holds three
            // numeric characters, right aligned with '0' as fill.
            Fields.Add(new IbisStringLtdField("", new char[] {'+', '-'}, 1, 0, '\0'));
            Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS010e()
        {
        }

        public IbisDS010e(bool createDefault)
            : base(createDefault)
        {
        }

        protected override void AddFieldData(ref List<char> data)
        {
            var fieldData = "";
            for (var i = 0; i < Fields.Count; i++)
            {
                fieldData += Fields[i].ToString();
            }

            // The guard avoids indexing Fields[0] when there are no fields, in which case
            // fieldData stays empty.
            if (Fields.Count > 0)
                fieldData = FillToBlockLength(fieldData, Fields[0]);
            // InsertRange at index 0 places the field text before whatever data already holds,
            // whereas IbisDS003a appends with AddRange.
            data.InsertRange(0, Format(fieldData));
        }
    }
}
