/*
 * The "hN" message for route progress to the next stop, with no fields, one no-input label, and
 * passenger audio and display categories. Its categories and label match IbisDS031; only the
 * prefix and content text differ.
 */
using System;
using GALSANIX.Properties;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The hN IBIS datamessage: route progress to the next stop (no input).
    /// </summary>
    [Serializable()]
    public class IbisDS032 : IbisDataSetAbstract {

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
                return Resources.IBIS_DATASET_CONTENT_ROUTE_PROGRESS_NEXT;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "hN";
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
        public IbisDS032()
            : base() {
        }

        public IbisDS032(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
