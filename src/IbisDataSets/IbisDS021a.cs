/*
 * The "aL" passenger-display message, holding a stop number, a stop name and interchanges, plus
 * one usage parameter. It replaces three base steps: AddFieldData writes the fields with a control
 * character before each, AddBlockCount puts a hex character count at the front, and AddPrefix puts
 * the prefix and parameter at the front. Both front-insert steps use index 0, so whichever runs
 * later ends up first in the message.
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
    /// The aL IBIS datamessage.
    /// </summary>
    [Serializable()]
    public class IbisDS021a : IbisDataSetAbstract {


        #region Public Methods

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        [XmlIgnore]
        public override string Content {
            get {
                return Resources.IBIS_DATASET_CONTENT_PASSENGER_DISPLAY;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "aL";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddLabels() {
            Labels.Add(Resources.IBIS_DATASET_HINT_DS021A_INDEX_STOP);
            Labels.Add(Resources.IBIS_DATASET_HINT_DS021A_NAME_STOP);
            Labels.Add(Resources.IBIS_DATASET_CONTENT_INTERCHANGES);
            Labels.Add(Resources.IBIS_DATASET_HINT_DS021A_PARAM1_VALUE1);
            Labels.Add(Resources.IBIS_DATASET_HINT_DS021A_USAGE);
        }

        protected override void AddFields() {
            Fields.Add(new IbisNumericField("", 2, 2, '0', IbisFieldAlignment.ALIGN_LEFT)); // number of stop
            Fields.Add(new IbisStringField("", 30, 0, '\0', IbisFieldAlignment.ALIGN_LEFT)); // name of stop
            Fields.Add(new IbisStringField("", 0, 0, '\0', IbisFieldAlignment.ALIGN_LEFT)); // interchanges
        }

        protected override void AddParameters() {
            // This becomes Parameter[0], which AddPrefix reads, so this entry must exist before
            // the prefix is added.
            Parameter.Add(new IbisHexField("", 1, 0, '0', IbisFieldAlignment.ALIGN_LEFT));    // usage of device/area
        }

        #region Constructors

        public IbisDS021a()
            : base() {
        }

        public IbisDS021a(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors

        protected override void AddFieldData(ref List<char> data) {
            // An empty or whitespace stop name sets the stop number to "99". The assignment
            // changes the field itself, so the value stays after this call.
            if (string.IsNullOrWhiteSpace(Fields[1].ToString()))
                Fields[0].Value = "99";
            // Each field is preceded by a control character, 0x03, 0x04 and 0x05 in turn. If the
            // fields render as "12", "ABC" and "", the text is "\x0312\x04ABC\x05" before Format.
            string valueToEncode = "\x03" + Fields[0].ToString() + "\x04" + Fields[1].ToString() + "\x05"+Fields[2].ToString();
            data.AddRange(Format(valueToEncode));
        }

        protected override void AddBlockCount(ref List<char> data) {
            // Counts the characters in data at the moment it runs, not blocks. A null conversion
            // result becomes an empty string, so nothing is inserted in that case.
            char[] length = (new NumberToIbisHexConverter().Convert(data.Count, null, null, System.Globalization.CultureInfo.CreateSpecificCulture("de-DE")) ?? "").ToString().ToCharArray();
            data.InsertRange(0, length);
        }

        protected override void AddPrefix(ref List<char> data) {
            data.InsertRange(0, Prefix + Parameter[0]);
        }
    }
}
