/*
 * The "hV" message, declared with the device-status content text, audio and diagnostics categories
 * and a no-input hint as its only label. It declares no fields of its own. It differs from
 * IbisDS030 only in prefix and in leaving out the passenger-display category.
 */
using System;
using GALSANIX.Properties;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The hV ibis datamessage: request device status.
    /// </summary>
    [Serializable()]
    public class IbisDS0301 : IbisDataSetAbstract {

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
                return "hV";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_AUDIO);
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
        public IbisDS0301()
            : base() {
        }

        public IbisDS0301(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
