/*
 * The "a" message that requests a device's status, declared through the base class's hooks with
 * one diagnostics category, one device-address label and one hex field for the address. The
 * response class IbisDS120 uses the same "a" prefix.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The a ibis datamessage: request device status.
    /// </summary>
    [Serializable()]
    public class IbisDS020 : IbisDataSetAbstract {

        #region Enums
        #endregion Enums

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
                return Resources.IBIS_DATASET_CONTENT_DEVICE_STATUS;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "a";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddLabels() {
            // Appends "..." to the device-address resource text, so this label differs from the
            // plain one used by IbisDS010i.
            Labels.Add(Resources.IBIS_DATASET_CONTENT_DEVICE_ADDRESS + "...");
        }

        protected override void AddFields() {
            // Single hex field, created with 1 and 0 as its numeric arguments, the character '0'
            // and left alignment.
            Fields.Add(new IbisHexField("", 1, 0, '0', IbisFieldAlignment.ALIGN_LEFT));    // destination address of device/area
        }

        #region Constructors

        public IbisDS020()
            : base() {
        }

        public IbisDS020(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
