/*
 * The "xS" message for a line's progress position, declared through the base class's override
 * hooks. It uses the same "xS" prefix as IbisDS010i, so the two differ in content text, category
 * and field: here one passenger-display category, no label override and one numeric field.
 */
using System;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The xS IBIS datamessage: Information about the line's progress position.
    /// </summary>
    [Serializable()]
    public class IbisDS010j : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public override string Content {
            get {
                return Properties.Resources.IBIS_DATASET_CONTENT_LINE_PROGRESS_POSITION;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix {
            get {
                return "xS";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddFields() {
            // Single numeric field, created with 3 and 0 as its numeric arguments, the character
            // '0' and left alignment.
            Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // state 3
        }

        #region Constructors

        public IbisDS010j()
            : base() {
        }

        public IbisDS010j(bool createDefault)
            : base(createDefault) {
        }
        #endregion Constructors
    }
}
