/*
 * Lets the user send free text. The prefix is empty, and the single text field is written after
 * its escape sequences are turned into control characters. The labels show the content text with
 * an ellipsis and an input hint.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDSUserDefined : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_USER_DEFINED; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return ""; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_USER_DEFINED);
        }

        protected override void AddLabels()
        {
            Labels.Add(Content + "...");
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_USER_DEFINED_INPUT);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 0, 0, '\0'));
        }

        public IbisDSUserDefined()
        {
        }

        public IbisDSUserDefined(bool createDefault)
            : base(createDefault)
        {
        }

        protected override void AddFieldData(ref List<char> data)
        {
            // Each typed backslash-n, backslash-r and backslash-t, and each <LF> and <CR>, becomes
            // a line feed, carriage return or tab. For example, the input "A<CR><LF>B" becomes A,
            // CR, LF, B.
            var fieldData = Fields[0].ToString().Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\t", "\t").Replace("<LF>", "\n").Replace("<CR>", "\r");
            data.AddRange(Format(fieldData));
        }
    }
}
