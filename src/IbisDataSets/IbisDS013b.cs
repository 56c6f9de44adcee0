/*
 * The "oCLO" message for a line code, declared through the base class's hooks with one radio
 * category and one numeric field. It adds no labels and keeps the base encoding.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;
using GALSANIX.Converter;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The oCLO IBIS datamessage: Information about line code.
    /// </summary>
    [Serializable()]
    public class IbisDS013b : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [XmlIgnore]
        public override string Content {
            get {
                return Resources.IBIS_DATASET_CONTENT_LINE_CODE;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "oCLO";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_RADIO);
        }

        protected override void AddFields() {
            // Single numeric field, created with 2 and 0 as its numeric arguments, the character
            // '0' and left alignment.
            Fields.Add(new IbisNumericField("", 2, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // 2 Line code
        }

        #region Constructors

        /// <summary>
        /// Parameterless constructor for XmlSerializer.
        /// </summary>
        public IbisDS013b()
            : base() {
        }

        public IbisDS013b(bool createDefault)
            : base(createDefault) {
        }
        #endregion Constructors
    }
}
