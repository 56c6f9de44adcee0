/*
 * A response data set with prefix "aV" and one string field for a device version. ResponsePattern
 * reads Prefix, so IbisDS1301 gets its own pattern by overriding only the prefix.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// Datasetclass to create IBIS response device version of external device requests. 
    /// </summary>
    [Serializable()]
    public class IbisDS1201 : IbisDataSetResponseAbstract {

        #region Enums
        #endregion Enums

        #region Public Methods
        #endregion

        #region Public Properties

        [XmlIgnore]
        public override string ResponsePattern {
            get {
                // As a regular expression this is the prefix, exactly six whitespace or word
                // characters, then a carriage return. "aVV12 34\r" matches, while a version
                // containing a dot would not.
                return Prefix + "[\\s\\w]{6}\\r";
            }
        }

        [XmlIgnore]
        public override string Content {
            get {
                return Resources.IBIS_DATASET_CONTENT_DEVICE_VERSION;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "aV";
            }
        }

        #endregion

        protected override void AddFields() {
            Fields.Add(new IbisStringField("", 6, 0, '\0', IbisFieldAlignment.ALIGN_LEFT)); // 6 device version
        }

        #region Constructors

        public IbisDS1201()
            : base() {
        }

        public IbisDS1201(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
