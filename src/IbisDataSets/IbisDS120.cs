/*
 * A response data set with prefix "a" and one numeric status-code field, derived from
 * IbisDataSetResponseAbstract. ResponsePattern is built from Prefix on each read, so subclasses
 * such as IbisDS130 change the pattern by overriding only Prefix.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// Datasetclass to create IBIS status code requests. 
    /// </summary>
    [Serializable()]
    public class IbisDS120 : IbisDataSetResponseAbstract {

        #region Enums
        #endregion Enums

        #region Public Methods
        #endregion

        #region Public Properties

        [XmlIgnore]
        public override string ResponsePattern {
            get {
                // As a regular expression this is the prefix, one digit and a carriage return. For
                // "a" it reads a\d\r, which matches "a3\r".
                return Prefix + "\\d\\r";
            }
        }

        [XmlIgnore]
        public override string Content {
            get {
                return Resources.IBIS_DATASET_CONTENT_STATUS_CODE;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "a";
            }
        }

        #endregion

        protected override void AddFields() {
            Fields.Add(new IbisNumericField("", 1, 0, '0', IbisFieldAlignment.ALIGN_LEFT)); // status code
            
        }

        #region Constructors

        public IbisDS120()
            : base() {
        }

        public IbisDS120(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
