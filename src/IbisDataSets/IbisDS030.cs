/*
 * The "hS" message requesting device status, declared through the base class's hooks with three
 * categories and a no-input hint as its only label. It overrides no field hook, so it declares no
 * fields of its own. It uses the same device-status content text as IbisDS020, which sends its
 * request under "a".
 */
using System;
using GALSANIX.Properties;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The hS ibis datamessage: request device status.
    /// </summary>
    [Serializable()]
    public class IbisDS030 : IbisDataSetAbstract {

        #region Enums
        #endregion Enums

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
                return Resources.IBIS_DATASET_CONTENT_DEVICE_STATUS;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "hS";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_AUDIO);
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddLabels() {
            // The no-input hint is the only label, matching the absence of fields.
            Labels.Add(Resources.IBIS_DATESET_HINT_NO_INPUT);
        }

        #region Constructors

        /// <summary>
        /// Both constructors only forward to the base; the parameterless one is what XmlSerializer
        /// needs.
        /// </summary>
        public IbisDS030()
            : base() {
        }

        public IbisDS030(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
