using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Validator Daten Akzeptierte Vorkommnisse Echte Daten
    /// </summary>
    [Serializable]
    public class IbisDS004a : IbisDS004
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS004a() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS004a(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        /// <summary>
        /// Only Content and Prefix differ from IbisDS004. The six-digit numeric field and the
        /// ticket category are inherited.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_VALIDATOR_MORE_DATA; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            // The prefix is the only thing on the wire that sets this record apart from IbisDS004.
            get { return "eA"; }
        }

        #endregion
    }
}
