/*
 * The "oCW" location message, a subclass of IbisDS011 that keeps that class's content text,
 * labels, two hex fields and gap-free field encoding. It changes only the prefix and the
 * categories.
 */
using System;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The oCW IBIS datamessage: Information about vehicle location.
    /// </summary>
    [Serializable()]
    public class IbisDS013a : IbisDS011 {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix {
            get {
                return "oCW";
            }
        }

        #endregion

        /// <summary>
        /// This override does not call the base, so the diagnostics category of IbisDS011 is
        /// dropped and only these two categories remain.
        /// </summary>
        protected override void AddCategories() {
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_POSITIONING);
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
        }

        #region Constructors
        public IbisDS013a()
            : base() {
        }

        public IbisDS013a(bool createDefault)
            : base(createDefault) {
        }
        #endregion Constructors
    }
}
