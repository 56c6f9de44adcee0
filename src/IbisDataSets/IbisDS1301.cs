/*
 * Reuses IbisDS1201 with prefix "hV". The inherited ResponsePattern then reads hV[\s\w]{6}\r, and
 * the string field and content text come from the base unchanged.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The IBIS datamessage response device version of external device.
    /// </summary>
    [Serializable()]
    public class IbisDS1301 : IbisDS1201 {

        #region Public Methods
        #endregion

        #region Public Properties

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "hV";
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Both constructors only forward to IbisDS1201; the parameterless one is what
        /// XmlSerializer needs.
        /// </summary>
        public IbisDS1301()
            : base() {
        }

        public IbisDS1301(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
