/*
 * The "hR" message that repeats the route progress, built like IbisDS031 and IbisDS032: no fields,
 * one no-input label, and passenger audio and display categories. Its prefix and content text are
 * what set it apart.
 */
using System;
using GALSANIX.Properties;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The hR IBIS datamessage: repeat the route progress (no input).
    /// </summary>
    [Serializable()]
    public class IbisDS033 : IbisDataSetAbstract {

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
                return Resources.IBIS_DATASET_CONTENT_ROUTE_PROGRESS_REPEAT;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "hR";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_AUDIO);
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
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
        public IbisDS033()
            : base() {
        }

        public IbisDS033(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
