/*
 * The "y" message carrying a status code, with radio and train-protection categories and a
 * no-input hint as its only label. It overrides no field hook, so it declares no fields of its
 * own. It shares the "y" prefix with IbisDS011a and the status-code content text with IbisDS010i
 * and IbisDS120.
 */
using System;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The y IBIS datamessage: Status code.
    /// </summary>
    [Serializable()]
    public class IbisDS011c : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public override string Content {
            get {
                return Properties.Resources.IBIS_DATASET_CONTENT_STATUS_CODE;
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
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
        }

        protected override void AddLabels() {
            Labels.Add(Properties.Resources.IBIS_DATESET_HINT_NO_INPUT);
        }

        #region Constructors

        /// <summary>
        /// Both constructors only forward to the base; the parameterless one is the one
        /// XmlSerializer uses.
        /// </summary>
        public IbisDS011c()
            : base() {
        }

        public IbisDS011c(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
