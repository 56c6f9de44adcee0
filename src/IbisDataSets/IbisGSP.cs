/*
 * The "aA" destination message with two text fields and one usage parameter. It replaces three
 * base steps: AddFieldData joins the fields with newlines and fills to block length, AddBlockCount
 * puts the hex block count at the front, and AddPrefix puts the prefix and parameter at the front.
 * Both front-insert steps use index 0, so whichever runs later comes first in the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {

    /// <summary>
    /// The aA IBIS datamessage: destination information.
    /// </summary>
    [Serializable()]
    public class IbisGSP : IbisDataSetAbstract {

        #region Public Methods

        #endregion

        #region Public Properties

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "aA";
            }
        }

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        [XmlIgnore]
        public override string Content {
            get {
                return Resources.IBIS_DATASET_CONTENT_DESTINATION;
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }

        protected override void AddLabels() {
            Labels.Add(Resources.IBIS_DATASET_HINT_GSP_LINE1);
            Labels.Add(Resources.IBIS_DATASET_HINT_GSP_LINE2);
            Labels.Add(Resources.IBIS_DATASET_HINT_GSP_PARAM1_VALUE1);
        }

        protected override void AddFields() {
            // Both text fields are built with 0 and 16 as numeric arguments, ' ' as their
            // character and left alignment. AddBlockCount divides by the first field's
            // BlockLength.
            Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
            Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        protected override void AddParameters() {
            Parameter.Add(new IbisHexField("", 1, 0, '0', IbisFieldAlignment.ALIGN_LEFT));    // usage of device/area
        }

        #region Constructors

        public IbisGSP()
            : base() {
        }

        public IbisGSP(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors

        protected override void AddFieldData(ref List<char> data) {
            string content = "";
            // The loop bound is FieldsCount, inclusive, and each pass indexes Fields[i], so
            // FieldsCount must not exceed the last valid index of Fields.
            for (int i = 0; i <= FieldsCount; i++) {
                if (i > 0) {
                    content += "\n";
                }
                // A non-empty field that starts with "." gets a leading space, so fields "ABC" and
                // ".XYZ" give "ABC\n .XYZ".
                if (!Fields[i].IsEmpty()) {
                    if (Fields[i].ToString().Substring(0, 1) == ".") {
                        content += " ";
                    }
                }
                content += Fields[i];
            }
            // The joined text, newlines included, is filled to block length with the first field's
            // settings before Format.
            content = IbisDataSetAbstract.FillToBlockLength(content, Fields[0]);
            data.AddRange(Format(content));
        }

        protected override void AddBlockCount(ref List<char> data) {
            // The decimal cast keeps the division from truncating. The result is the number of
            // blocks, never below 1. With a BlockLength of 16, 33 characters give 3 and 0
            // characters give 1.
            int blockCount = (int)Math.Max(1, Math.Ceiling((decimal)data.Count / Fields[0].BlockLength));
            // The block count is converted with the de-DE culture and inserted at index 0, ahead
            // of the field text.
            data.InsertRange(0, new NumberToIbisHexConverter().Convert(blockCount, null, null, System.Globalization.CultureInfo.CreateSpecificCulture("de-DE")).ToString());
        }

        protected override void AddPrefix(ref List<char> data) {
            // Parameter[0] is appended to the prefix through its string form, so AddParameters
            // must have added it first.
            data.InsertRange(0, Prefix + Parameter[0]);
        }   
    }
}
