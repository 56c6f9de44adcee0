/*
 * The "yO" message for vehicle location, holding two hex fields that are written back to back. It
 * files itself under three categories and gives each field a label. It also replaces the base
 * AddFieldData, so the fields are joined with no separator, filled to block length using the first
 * field's settings and inserted at the front of the data list. IbisDS013a inherits this whole
 * layout.
 */
using System;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The yO IBIS datamessage: Information about vehicle location.
    /// </summary>
    [Serializable()]
    public class IbisDS011 : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public override string Content {
            get {
                return Properties.Resources.IBIS_DATASET_CONTENT_LOCATION;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix {
            get {
                return "yO";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_POSITIONING);
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
        }

        protected override void AddLabels() {
            Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS011_LOCATION);
            Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS011_DISTANCE);
        }

        protected override void AddFields() {
            Fields.Add(new IbisHexField("", 4, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // 4 Location ID
            Fields.Add(new IbisHexField("", 4, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // 4 Distance
        }

        #region Constructors

        public IbisDS011()
            : base() {
        }

        public IbisDS011(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors

        protected override void AddFieldData(ref System.Collections.Generic.List<char> data) {
            // In this message, there is no DS (data separator) between data fields
            string valueToEncode = "";
            // Joins the fields in list order. If the two fields render as "1A2B" and "0010", the
            // value is "1A2B0010" before filling.
            for (int i = 0; i < Fields.Count; i++) {
                valueToEncode += Fields[i].ToString();
            }
            // The guard keeps Fields[0] from being read on an empty list; with no fields the empty
            // string goes to Format unfilled.
            if(Fields.Count > 0)
                valueToEncode = IbisDataSetAbstract.FillToBlockLength(valueToEncode,Fields[0]);
            
            // InsertRange at index 0 puts the encoded fields ahead of anything already in data
            // rather than after it.
            data.InsertRange(0, Format(valueToEncode));
        }
    }
}
