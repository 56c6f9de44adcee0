/*
 * Reuses IbisDS120 unchanged apart from the prefix "h". Since ResponsePattern is built from
 * Prefix, the pattern here becomes h\d\r, and the single numeric field and content text are
 * inherited.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The IBIS datamessage response status code.
    /// </summary>
    [Serializable()]
    public class IbisDS130 : IbisDS120 {

        #region Public Methods
        #endregion

        #region Public Properties

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "h";
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Both constructors only forward to IbisDS120.
        /// </summary>
        public IbisDS130()
            : base() {
        }

        public IbisDS130(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
