/*
 * The "hM" message for route progress to the next stop without announcement. It takes no input: no
 * fields, only a no-input label, plus passenger audio and display categories. IbisDS032 and
 * IbisDS033 follow the same shape with other prefixes and content texts.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The hM IBIS datamessage: route progress to the next stop without announcement (no input).
    /// </summary>
    [Serializable()]
    public class IbisDS031 : IbisDataSetAbstract {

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
                return Resources.IBIS_DATASET_CONTENT_ROUTE_PROGRESS_NEXT_MUTE;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "hM";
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
        public IbisDS031()
            : base() {
        }

        public IbisDS031(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
