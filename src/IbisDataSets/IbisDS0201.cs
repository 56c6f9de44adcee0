/*
 * The "aV" message that requests a device's version. It matches IbisDS020 in category, label and
 * field, and differs only in prefix and content text. IbisDS1201 uses the same "aV" prefix on the
 * response side.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The aV ibis datamessage: request device version.
    /// </summary>
    [Serializable()]
    public class IbisDS0201 : IbisDataSetAbstract {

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

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddLabels() {
            // Appends "..." to the device-address resource text, the same label that IbisDS020
            // builds.
            Labels.Add(Resources.IBIS_DATASET_CONTENT_DEVICE_ADDRESS + "...");
        }

        protected override void AddFields() {
            // Single hex field, created with 1 and 0 as its numeric arguments, the character '0'
            // and left alignment.
            Fields.Add(new IbisHexField("", 1, 0, '0', IbisFieldAlignment.ALIGN_LEFT));    // destination address of device/area
        }


        #region Constructors

        public IbisDS0201()
            : base() {
        }

        public IbisDS0201(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
