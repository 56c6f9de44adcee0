/*
 * The "yF" message for the operating mode: one radio category, no labels and a single hex field,
 * all supplied through the base class's override hooks.
 */
using System;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The yF IBIS datamessage: Information about the operating mode.
    /// </summary>
    [Serializable()]
    public class IbisDS011b : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public override string Content {
            get {
                return Properties.Resources.IBIS_DATASET_CONTENT_OPERATING_MODE;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix {
            get {
                return "yF";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_RADIO);
        }

        protected override void AddFields() {
            // Single hex field that holds the mode value, created with 2 and 0 as its numeric
            // arguments.
            Fields.Add(new IbisHexField("", 2, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // 2 operating mode
        }

        #region Constructors
        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs in order to create the type when
        /// reading XML.
        /// </summary>
        public IbisDS011b()
            : base() {
        }

        public IbisDS011b(bool createDefault)
            : base(createDefault) {
        }
        #endregion Constructors
    }
}
