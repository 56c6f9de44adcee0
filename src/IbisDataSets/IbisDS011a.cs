/*
 * The "y" message that switches on radio operation in an area, declared through the base class's
 * hooks with one radio category and one numeric field. It adds no labels of its own and does not
 * override the field-data step.
 */
using System;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The y IBIS datamessage: Switch on the radio operation in area [a-b[.
    /// </summary>
    [Serializable()]
    public class IbisDS011a : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public override string Content {
            get {
                return Properties.Resources.IBIS_DATASET_CONTENT_SWITCH_ON_AREA;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix {
            get {
                return "y";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_RADIO);
        }

        protected override void AddFields() {
            // The area goes in one numeric field created with 8 and 0 as its numeric arguments,
            // the character '0' and left alignment.
            Fields.Add(new IbisNumericField("", 8, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // 8 Area [a-b[
        }

        #region Constructors

        public IbisDS011a()
            : base() {
        }

        public IbisDS011a(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
